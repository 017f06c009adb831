/*
 * Reports whether the current culture name is exactly zh-CN; other Chinese cultures such as zh-TW
 * report false.
 */
using System.Globalization;

namespace ReactionTest
{
   public static  class TCultureInfo
    {
        public static bool IsChinese
        {
            get
            {
                return (CultureInfo.CurrentCulture.Name == "zh-CN");
            }
        }
       
    }
}
