/*
 * Keeps an integer mark per stage in memory and persists the marks as XML in the application's
 * isolated storage. A single lazily created instance holds the list. ReadAchievements fills it
 * from the stored file, the indexer reads and writes marks by stage, and SaveAchievements rewrites
 * the whole file from the list. Reading appends to the list without clearing it, and exceptions
 * while reading or saving are caught without being reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO.IsolatedStorage;
using System.IO;
using System.Xml.Linq;

namespace ReactionTest
{
    /// <summary>
    /// 成就数据
    /// </summary>
    public class TAchievement
    {
        /// <summary>
        /// Stage is the key the indexer looks up, and Mark is the value it returns for that key.
        /// </summary>
        public int Stage;
        public int Mark;
    }
    /// <summary>
    /// 成就管理
    /// </summary>
    public class TAchievementMgr
    {
        /// <summary>
        /// Created on first access to Instance; the private constructor makes that property the
        /// only way to obtain a manager.
        /// </summary>
        private static TAchievementMgr FInstance;
        /// <summary>
        /// 单件模式实例
        /// </summary>
        public static TAchievementMgr Instance
        {
            get
            {
                if (FInstance == null)
                    FInstance = new TAchievementMgr();
                return FInstance;
            }
        }
        /// <summary>
        /// An unordered list that is searched linearly; stage values are not forced to be unique,
        /// and lookups use the first match.
        /// </summary>
        List<TAchievement> FAchievements = new List<TAchievement>();
        private TAchievementMgr()
        {
        }
        /// <summary>
        /// 获取关卡通过数量,不存在返回0.设置为Stage等于大于0的数
        /// </summary>
        public int this[int stage]
        {
            // Returns the mark of the first entry with this stage, or 0 when the stage has no
            // entry, so a missing stage and a stored 0 read the same.
            get
            {
                foreach (TAchievement achievement in FAchievements)
                {
                    if (achievement.Stage == stage)
                        return achievement.Mark;
                }
                return 0;
            }
            set
            {
                // Setting updates the first entry with that stage or appends a new one, so
                // repeated sets for the same stage never add a second entry.
                TAchievement targetAchievement = null;
                foreach (TAchievement achievement in FAchievements)
                {
                    if (achievement.Stage == stage)
                    {
                        targetAchievement = achievement;
                        break;
                    }
                }
                if (targetAchievement == null)
                {
                    targetAchievement = new TAchievement();
                    targetAchievement.Stage = stage;
                    targetAchievement.Mark = value;
                    FAchievements.Add(targetAchievement);
                }
                else
                    targetAchievement.Mark = value;
            }
        }
        /// <summary>
        /// 将成就保存到隔离存储
        /// </summary>
        public void SaveAchievements()
        {

            // Get an XML data string for the achievements.
            XElement xml = new XElement("root");
            // Each entry becomes an item element with stage and mark attributes under a root
            // element, the shape ReadAchievements parses back.
            foreach (TAchievement achievement in FAchievements)
            {
                XElement item = new XElement("item");
                item.Add(new XAttribute("stage", achievement.Stage));
                item.Add(new XAttribute("mark", achievement.Mark));
                xml.Add(item);
            }

            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                try
                {
                    // FileMode.Create replaces any earlier file, so the file holds just the
                    // current list; any exception while opening or writing is caught and dropped.
                    using (IsolatedStorageFileStream stream = storage.OpenFile("achievement", FileMode.Create))
                    {
                        byte[] achievementData = System.Text.Encoding.UTF8.GetBytes(xml.ToString());
                        stream.Write(achievementData, 0, achievementData.Length);
                        stream.Close();
                    }
                }
                catch
                {

                }
            }

        }
        /// <summary>
        /// 从隔离存储读取信息
        /// </summary>
        public void ReadAchievements()
        {
            // Read the achievement data from the file.
            using (IsolatedStorageFile storage = IsolatedStorageFile.GetUserStoreForApplication())
            {
                // When there is no stored file, the list is left untouched.
                if (storage.FileExists("achievement"))
                {
                    try
                    {
                        // A file that cannot be opened, or that is not well-formed XML, ends in
                        // the outer catch, and then no item from it is added.
                        using (IsolatedStorageFileStream stream = storage.OpenFile("achievement", FileMode.Open))
                        {
                            XElement xml = XElement.Load(stream);
                            stream.Close();

                            // Parse the XML.
                            // An item with a missing or non-numeric attribute is skipped alone;
                            // the items before and after it still load.
                            foreach (XElement item in xml.Descendants("item"))
                            {
                                TAchievement achievement = new TAchievement();
                                try
                                {
                                    achievement.Stage = Convert.ToInt32(item.Attribute("stage").Value);
                                    achievement.Mark = Convert.ToInt32(item.Attribute("mark").Value);
                                    // Add comes after both conversions, so a half-parsed item is
                                    // never added; Descendants also matches item elements nested
                                    // deeper than the root's children.
                                    FAchievements.Add(achievement);
                                }
                                catch
                                {

                                }
                            }
                        }
                    }
                    catch { }
                }
            }
        }
    }

}
