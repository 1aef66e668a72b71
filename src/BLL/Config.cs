/*
 * Keeps configuration in memory as named sections of string key/value pairs, loaded from and saved
 * to one XML file of config, section and key elements. LoadConfig fills Sections and records the
 * path that SaveConfig later writes to. The typed Get and Set methods work only on the in-memory
 * table, and a Get that finds no value stores the default there. GetKeyWord and GetWordKey use the
 * section named word as a two-way lookup between section\key entries and display words.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Xml;
using System.IO;

/// <summary>配置文件操作类</summary>  
namespace BLL
{
    /// <summary>
    /// 配置文件操作类
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Returns the live table rather than a copy: keys are section names and values are
        /// NameValueCollection objects, so changes made through it are what SaveConfig writes.
        /// </summary>
        public Hashtable Sections            // 配置信息集	
        {
            get 
            {
                return m_Sections;
            }		
        }

        private string m_sConfigFile = "";
        Hashtable m_Sections = new Hashtable();		// 用于存储配置信息		

        /// <summary>
        /// Merges the file into Sections without clearing them first: a repeated section reuses its
        /// collection, and a repeated key replaces the old value. If the file does not start with
        /// an XML declaration followed by config, nothing is read but true is still returned. Any
        /// exception, such as a missing file or a key before the first section, returns false and
        /// keeps whatever was read before it.
        /// </summary>
        public bool LoadConfig(string sFileName)
        {
            bool bResult = false;
            XmlReader reader = null;
            try
            {
                m_sConfigFile = sFileName;
                XmlReaderSettings settings = new XmlReaderSettings();
                settings.ConformanceLevel = ConformanceLevel.Fragment;
                // Skipping whitespace and comments makes the second Read land directly on the
                // element after the declaration.
                settings.IgnoreWhitespace = true;
                settings.IgnoreComments = true;
                reader = XmlReader.Create(m_sConfigFile, settings);

                string sSection = "";
                NameValueCollection NameValue = null;
                reader.Read();
                // The first node must be the XML declaration, whose name is xml, and the next must
                // be the config element; otherwise the loop is skipped.
                if (reader.Name == "xml")
                {
                    reader.Read();
                    if (reader.Name == "config")
                    {
                        while (reader.Read())
                        {
                            if (reader.IsStartElement())
                            {
                                if (reader.Name == "section")
                                {
                                    // Every key that follows goes into this section's collection
                                    // until the next section element.
                                    sSection = reader.GetAttribute("name");
                                    if (m_Sections.ContainsKey(sSection))
                                    {
                                        NameValue = (NameValueCollection)m_Sections[sSection];
                                    }
                                    else
                                    {
                                        NameValue = new NameValueCollection();
                                        m_Sections.Add(sSection, NameValue);
                                    }
                                }
                                else if (reader.Name == "key")
                                {
                                    string sKey = reader.GetAttribute("name");
                                    string sValue = reader.ReadString();
                                    NameValue.Set(sKey, sValue);
                                }
                            }
                        }
                    }
                }
                bResult = true;
            }
            catch (Exception)
            {
                bResult = false;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
            return bResult;
        }

        /// <summary>
        /// Rewrites the whole file at the path recorded by LoadConfig and returns false on any
        /// exception. Before any LoadConfig call the path is empty, so creating the writer fails
        /// and the result is false.
        /// </summary>
        public bool SaveConfig()
        {
            bool bResult = false;
            XmlWriter writer = null;
            try
            {
                writer = XmlWriter.Create(m_sConfigFile);
                writer.WriteStartElement("config");

                // Sections come out in Hashtable enumeration order, which is not the order they
                // were loaded; keys within a section keep their insertion order.
                foreach (string sSection in m_Sections.Keys)
                {
                    writer.WriteStartElement("section");
                    writer.WriteAttributeString("name", sSection);
                    NameValueCollection NameValue = (NameValueCollection)m_Sections[sSection];
                    foreach (string sKey in NameValue.Keys)
                    {
                        writer.WriteStartElement("key");
                        writer.WriteAttributeString("name", sKey);
                        writer.WriteString(NameValue[sKey]);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

                bResult = true;
            }
            catch (Exception)
            {
                bResult = false;
            }
            finally
            {
                if (writer != null)
                {
                    writer.Flush();
                    writer.Close();
                }
            }
            return bResult;
        }

        /// <summary>
        /// 取得中文含义
        /// </summary>
        /// <param name="sSection"></param>
        /// <param name="sKey"></param>
        /// <returns></returns>
        public string GetKeyWord(string sSection, string sKey)
        {
            // Looks up a display word in the word section under section\key, or under the bare
            // section name when sKey is null or empty. For GetKeyWord("car", "color") with no
            // entry, "car\color" = "color" is stored in the word section and "color" is returned.
            // An entry with empty text also returns sKey.
            string sKeyValue = sKey;
            try
            {
                string sKeyTmp = sSection;
                if (sKey != null && sKey.Length > 0)
                    sKeyTmp = sSection + "\\" + sKey;
                sKeyValue = GetConfigString("word", sKeyTmp, sKey);
                if (sKeyValue.Length == 0)
                {
                    sKeyValue = sKey;
                }
            }
            catch (Exception)
            {
            }
            return sKeyValue;
        }

        /// <summary>
        /// Reverse of GetKeyWord: finds the first word-section entry whose value equals sWord and
        /// returns the part of its key after the first backslash, so "car\color" = "Colour" makes
        /// GetWordKey("Colour") return "color". A key with no backslash is returned whole, and with
        /// no match sWord comes back unchanged.
        /// </summary>
        public string GetWordKey(string sWord)
        {
            string sKeyValue = sWord;
            try
            {
                if (Sections.ContainsKey("word"))
                {
                    NameValueCollection NameValue = (NameValueCollection)Sections["word"];
                    foreach (string sKey in NameValue.Keys)
                    {
                        string sTemp = NameValue[sKey];
                        if (sTemp == sWord)
                        {
                            sKeyValue = sKey;
                            int nPos = sKeyValue.IndexOf("\\");
                            sKeyValue = sKeyValue.Substring(nPos + 1);
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return sKeyValue;
        }

        /// <summary>
        /// 从配置文件中读取设置，可设默认值（如果没有，则用指定默认值写入配置文件）
        /// </summary>
        /// <param name="sSection">Section名</param>
        /// <param name="sKey">Key名</param>
        /// <param name="sDefault">默认值</param>
        /// <returns>返回读取到的值</returns>
        public string GetConfigString(string sSection, string sKey, string sDefault)
        {
            // A present value, even an empty string, is returned as is. Only a missing section or
            // key falls back to sDefault, which is then stored in Sections so that a later
            // SaveConfig writes it to the file.
            string sResultValue = sDefault;
            try
            {
                bool bWriteValue = false;
                if (m_Sections.ContainsKey(sSection))
                {
                    NameValueCollection NameValue = (NameValueCollection)m_Sections[sSection];
                    sResultValue = NameValue.Get(sKey);
                    if (sResultValue != null)
                        bWriteValue = true;
                }
                // set the value to config file
                if (!bWriteValue)
                {
                    sResultValue = sDefault;
                    SetConfigString(sSection, sKey, sResultValue);
                }
            }
            catch (Exception)
            {
            }
            return sResultValue;
        }
           /// <summary>
        /// 从配置文件中读取int32类型
        /// </summary>
        /// <param name="sSection">Section名</param>
        /// <param name="sKey">Key名</param>
        /// <param name="nDefault">默认值</param>
        /// <returns>返回读取到的值</returns>
        public int GetConfigInt32(string sSection, string sKey, int nDefault)
        {
            // Reads through GetConfigString using the default's text, so a missing key stores that
            // text. An empty value keeps nDefault. Text that Convert.ToInt32 rejects, such as
            // "abc" or a number outside the Int32 range, also gives nDefault because the exception
            // is swallowed.
            int Result = nDefault;
            try
            {
                // get the value from config file
                string sResult = GetConfigString(sSection, sKey, Result.ToString());
                if (sResult.Length > 0)
                {
                    Result = Convert.ToInt32(sResult);
                }
            }
            catch (Exception)
            {
            }
            return Result;
        }

        /// <summary>
        /// 设置值到配置文件
        /// </summary>
        /// <param name="sSection">Section名</param>
        /// <param name="sKey">Key名</param>
        /// <param name="sValue">待写入的值</param>
        /// <returns></returns>
        public bool SetConfigString(string sSection, string sKey, string sValue)
        {
            try
            {
                NameValueCollection NameValue;
                // Creates the section on first use, and Set replaces any earlier value for the
                // key. Changes stay in memory until SaveConfig, and a null section name makes the
                // Hashtable calls throw, which returns false.
                if (m_Sections.ContainsKey(sSection))
                {
                    NameValue = (NameValueCollection)m_Sections[sSection];
                    NameValue.Set(sKey, sValue);
                }
                else
                {
                    NameValue = new NameValueCollection();
                    NameValue.Set(sKey, sValue);
                    m_Sections.Add(sSection, NameValue);
                }
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// 设置int32型值到配置文件
        /// </summary>
        /// <param name="sSection">Section名</param>
        /// <param name="sKey">Key名</param>
        /// <param name="nValue">待写入的值</param>
        /// <returns></returns>
        public bool SetConfigInt32(string sSection, string sKey, int nValue)
        {
            try
            {
                string sValue = nValue.ToString();
                return SetConfigString(sSection, sKey, sValue);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 从配置文件中读取float32类型
        /// </summary>
        /// <param name="sSection">Section名</param>
        /// <param name="sKey">Key名</param>
        /// <param name="fDefault">默认值</param>
        /// <returns>返回读取到的值</returns>
        public float GetConfigFloat(string sSection, string sKey, float fDefault)
        {
            float Result = fDefault;
            try
            {
                // get the value from config file
                string sResult = GetConfigString(sSection, sKey, Result.ToString("0.###"));
                if (sResult.Length > 0)
                {
                    Result = Convert.ToSingle(sResult);
                }
            }
            catch (Exception)
            {
            }
            return Result;
        }

        /// <summary>
        /// 设置float32型值到配置文件
        /// </summary>
        /// <param name="sSection">Section名</param>
        /// <param name="sKey">Key名</param>
        /// <param name="fValue">待写入的值</param>
        /// <returns></returns>
        public bool SetConfigFloat(string sSection, string sKey, float fValue)
        {
            try
            {
                // At most three decimals are kept, so 1.23456 is saved as "1.235" and 2 as "2",
                // using the current culture's decimal separator.
                string sValue = fValue.ToString("0.###");
                return SetConfigString(sSection, sKey, sValue);
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
