/*
 * Keeps encoder settings in memory and moves them to and from an XML file in the startup folder:
 * the mencoder and mplayer paths, plus video and audio option strings stored per profile. The read
 * methods load the file, select values by XPath with xpath_literal quoting the profile id,
 * collapse whitespace in the option strings and store the results in the public fields. The parse
 * methods then search those fields with regular expressions, so they return empty or false until a
 * read has filled video_options and audio_options. The write methods load, edit and save the whole
 * file and then raise OnConfigChangeEvent.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Text.RegularExpressions;


namespace Mencoder_GUI
{
    public class Cconfiguration
    {
        /// <summary>
        /// Full path used by read_xml_profiles and by every write and delete method; the
        /// constructor sets it once to mencoder.config in the startup folder.
        /// </summary>
        private String config_filename;
        public delegate void ConfiguratonChangedEventHandler(Object sender);
        /// <summary>
        /// Backing delegate for OnConfigChangeEvent; it is null while nobody subscribes, which
        /// ConfigChangedEvent checks before invoking it.
        /// </summary>
        private ConfiguratonChangedEventHandler config_changed;
       
        public string mencoder_path;
        public string mplayer_path;
        public string video_options;
        public string audio_options;
        /// <summary>
        /// Number of filled slots at the front of profiles; entries past it are null.
        /// </summary>
        public int profiles_count;
        const int PROFILES_COUNT = 50;       
        /// <summary>
        /// Profile ids from read_xml_profiles, each wrapped in a Cstring, in document order; Length
        /// is only the capacity, so read just the first profiles_count entries.
        /// </summary>
        public object[] profiles;
        private ConsoleForm console;

        /// <summary>
        /// The custom accessors lock this instance, so subscribers added or removed from different
        /// threads are not lost.
        /// </summary>
        public event ConfiguratonChangedEventHandler OnConfigChangeEvent
        {
            add
            {
                lock (this)
                {
                    this.config_changed += value;
                }
            }
            remove
            {
                lock (this)
                {
                    this.config_changed -= value;
                }
            }
        }

       

        /// <summary>
        /// The config file and mencoder.exe are expected in the startup folder, while mplayer_path
        /// starts empty, so check_configuration fails until mplayer_path is filled, for example by
        /// read_xml_configuration.
        /// </summary>
        public Cconfiguration()
        {
            //Set Default Location of config filename
            this.config_filename = Application.StartupPath+"\\mencoder.config";

            //Set default locations of mencoder, mplayer
            this.mencoder_path = System.Windows.Forms.Application.StartupPath + "\\mencoder.exe";
            this.mplayer_path = "";

            this.audio_options = this.video_options = "";
            this.profiles = new object[PROFILES_COUNT];
            this.profiles_count = 0;

        }

        /// <summary>
        /// Replaces the array rather than clearing it, so a caller still holding the old array
        /// keeps the old entries.
        /// </summary>
        private void initProfiles()
        {
            this.profiles = new object[PROFILES_COUNT];
            this.profiles_count = 0;
        }
        /// <summary>
        /// Invokes every subscriber with the given sender; with no subscribers nothing happens.
        /// </summary>
        protected void ConfigChangedEvent(Object sender)
        {
            if (config_changed != null)
            {
                config_changed(sender);
            }
        }
        public void setLogger(ConsoleForm logger)
        {
            console = logger;
        }
       
        /// <summary>
        /// True only when both executable paths are set and exist on disk and a video option string
        /// is loaded; audio_options may stay empty.
        /// </summary>
        public bool check_configuration()
        {
            if (this.mencoder_path.Length > 0 && this.mplayer_path.Length > 0 &&
                this.video_options.Length > 0
                && (File.Exists(this.mencoder_path)) && (File.Exists(this.mplayer_path))
                )
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /*
         * Quote a value as an XPath string literal
         */
        private string xpath_literal(string value)
        {
            // A null value is treated as empty and yields ''.
            if (value == null) value = "";
            if (!value.Contains("'")) return "'" + value + "'";
            if (!value.Contains("\"")) return "\"" + value + "\"";
            // XPath 1.0 string literals have no escape, so a value with both quote kinds is split
            // at each apostrophe: a'b"c becomes concat('a',"'",'b"c').
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Returns the trimmed text of the first matching node in document order, or an empty
        /// string when the query is empty or matches nothing, so callers test for "" rather than
        /// null.
        /// </summary>
        private string get_element_text(XmlDocument lDoc, string XpathQuery)
        {
            if (XpathQuery != "")
            {
                XmlNodeList list;
                list = lDoc.SelectNodes(XpathQuery);
                if (list != null)
                {
                    if (list.Count > 0)
                    {
                        return list[0].InnerText.Trim();
                    }
                }
            }
            return "";
        }
        /// <summary>
        /// Same lookup as get_element_text, but it yields the node itself, or null when the query
        /// is empty or matches nothing.
        /// </summary>
        private XmlNode get_element(XmlDocument lDoc, string XpathQuery)
        {
            if (XpathQuery != "")
            {
                XmlNodeList list;
                list = lDoc.SelectNodes(XpathQuery);
                if (list != null)
                {
                    if (list.Count > 0)
                    {
                        return list[0];
                    }
                }
            }
            return null;
        }
        /*
         * Function to load the paths of mencoder and mplayer in the class vars 
         */
        public bool read_xml_configuration(string profile)
        {
            XmlDocument myDoc = new XmlDocument();

            //Get path of XML Config file
            string filename = Application.StartupPath + "//mencoder.config";

            // When the file is missing, every field keeps its earlier value and false is returned.
            if (File.Exists(filename))
            {
                myDoc.Load(filename);

                // The // steps match these elements at any depth below configuration, and only the
                // first match counts; a missing element sets the path to an empty string.
                this.mencoder_path = this.get_element_text(myDoc, "//configuration//mencoder_path");
                this.mplayer_path = this.get_element_text(myDoc, "//configuration//mplayer_path");


                this.video_options = this.get_element_text(myDoc, "//configuration//profiles//profile[@id=" + this.xpath_literal(profile) + "]//video");
                //Remove extra spaces
                this.video_options = Regex.Replace(this.video_options, @"\s+", " ",RegexOptions.Singleline);
                // A value written as vcodec=mpeg4: followed by a newline and an indented
                // vbitrate=800 first collapses to vcodec=mpeg4: vbitrate=800, and this second pass
                // then drops the space after the colon, giving vcodec=mpeg4:vbitrate=800.
                this.video_options = Regex.Replace(this.video_options, @":\s+", ":", RegexOptions.Singleline);

                this.audio_options = this.get_element_text(myDoc, "//configuration//profiles//profile[@id=" + this.xpath_literal(profile) + "]//audio");
                this.audio_options.Trim();
                // An empty or absent audio entry in the profile falls back to the shared general
                // audio element, so a profile may leave out audio.
                if (this.audio_options == "")
                {
                    this.audio_options = this.get_element_text(myDoc, "//configuration//general//audio");
                }

                this.audio_options = Regex.Replace(this.audio_options, @"\s+", " ", RegexOptions.Singleline);
                this.audio_options = Regex.Replace(this.audio_options, @":\s+", ":", RegexOptions.Singleline);
                return true;
            }
            else
            {
                return false;
            }

        }

        /*
         * Read profile - for default profile when app starts 
         */

        public bool read_xml_profile(string profile)
        {
            // Same steps as read_xml_configuration, except that mencoder_path and mplayer_path are
            // left unchanged.
            XmlDocument myDoc = new XmlDocument();

            //Get path of XML Config file
            string filename = Application.StartupPath + "//mencoder.config";

            if (File.Exists(filename))
            {
                myDoc.Load(filename);


                this.video_options = this.get_element_text(myDoc, "//configuration//profiles//profile[@id=" + this.xpath_literal(profile) + "]//video");
                //Remove extra spaces
                this.video_options = Regex.Replace(this.video_options, @"\s+", " ", RegexOptions.Singleline);
                this.video_options = Regex.Replace(this.video_options, @":\s+", ":", RegexOptions.Singleline);

                this.audio_options = this.get_element_text(myDoc, "//configuration//profiles//profile[@id=" + this.xpath_literal(profile) + "]//audio");
                this.audio_options.Trim();
                if (this.audio_options == "")
                {
                    this.audio_options = this.get_element_text(myDoc, "//configuration//general//audio");
                }

                this.audio_options = Regex.Replace(this.audio_options, @"\s+", " ", RegexOptions.Singleline);
                this.audio_options = Regex.Replace(this.audio_options, @":\s+", ":", RegexOptions.Singleline);
                return true;
            }
            else
            {
                return false;
            }

        }

        /*
         * Fetch all the profiles from config xml
         */

        public bool read_xml_profiles()
        {
            // i walks every matched node and j counts only the accepted ones, so j is the next
            // free slot and stays equal to profiles_count.
            int i = 0, j = 0;
            //Get path of XML Config file
            string filename = this.config_filename;
            XmlDocument myDoc = new XmlDocument();
            if (File.Exists(filename))
            {
                myDoc.Load(filename);
                XmlNodeList nodeSet;
                string XpathQuery = "//configuration//profiles//profile";
                nodeSet = myDoc.SelectNodes(XpathQuery);
                // Clears the previous list first so a reload does not append to stale entries; the
                // array starts with PROFILES_COUNT entries and grows by as many when it is full.
                this.initProfiles();
                //Loop through nodes
                for (i = 0; i < nodeSet.Count; i++)
                {
                    
                    // The // query also matches profile elements nested deeper; only direct
                    // children of a profiles element are listed.
                    if (nodeSet[i].ParentNode.Name == "profiles")
                    {
                        Cstring dropvalue = new Cstring();
                        
                        dropvalue.Text = nodeSet[i].Attributes["id"].Value;
                        // With 50 ids stored, j is 50 and equals Length, so the 51st id grows the
                        // array to 100 slots.
                        if (j == this.profiles.Length)
                            Array.Resize(ref this.profiles, j + PROFILES_COUNT);
                        this.profiles[j] = dropvalue;
                        this.profiles_count++;
                        j++;
                        
                    }
                }
                 // An existing file with no profiles still returns true, with profiles_count at
                 // zero.
                 return true;
            }
            else
            {
                // A missing file leaves profiles and profiles_count as they were.
                return false;
            }
        }

        
       

        /*
         * Write the mencoder path to the xml configuration
         */

        public bool write_mencoder_path(string mencoder_path)
        {
            //If config file exists
            if (File.Exists(this.config_filename))
            {
                XmlDocument myDoc = new XmlDocument();
                try
                {
                    myDoc.Load(this.config_filename);


                    //Change mencoder path
                    string XpathQuery = "//configuration//mencoder_path";
                    XmlNodeList nodeSet;
                    nodeSet = myDoc.SelectNodes(XpathQuery);
                    // The path is written only when exactly one mencoder_path element exists; with
                    // none or several, the file is still saved unchanged and the event still
                    // fires.
                    if (nodeSet.Count == 1)
                        nodeSet[0].InnerText = mencoder_path;


                    myDoc.Save(this.config_filename);
                    this.ConfigChangedEvent(this);
                }
                catch (IOException e)
                {
                    return false;
                }
            }
            // A missing config file also returns true, with nothing written and no event raised;
            // only an IOException from Load or Save gives false.
            return true;
        }

        /*
         * Write the mplayer path to the xml configuration
         */

        public bool write_mplayer_path(string mplayer_path)
        {
            //If config file exists
            if (File.Exists(this.config_filename))
            {
                XmlDocument myDoc = new XmlDocument();
                try
                {
                    myDoc.Load(this.config_filename);


                    //Change mplayer path
                    string XpathQuery = "//configuration//mplayer_path";
                    XmlNodeList nodeSet;
                    nodeSet = myDoc.SelectNodes(XpathQuery);
                    // Same single-element rule as write_mencoder_path.
                    if (nodeSet.Count == 1)
                        nodeSet[0].InnerText = mplayer_path;


                    myDoc.Save(this.config_filename);
                    this.ConfigChangedEvent(this);
                }
                catch (IOException e)
                {
                    return false;
                }

            }

            return true;
        }
        /*
         * Write xml configuration 
         */

        public bool write_xml_configuration(string mencoder_path, string mplayer_path, string profileName, string profileVideoOpts, string profileAudioOpts)
        {
            //If config file exists
            if (File.Exists(this.config_filename))
            {

                XmlDocument myDoc = new XmlDocument();
                try
                {
                    myDoc.Load(this.config_filename);


                    //Change mencoder path
                    string XpathQuery = "//configuration//mencoder_path";
                    XmlNodeList nodeSet;
                    nodeSet = myDoc.SelectNodes(XpathQuery);
                    // A path is stored only when exactly one element exists and a file is present
                    // at the new path; otherwise the old text stays and no error is reported.
                    if( nodeSet.Count == 1 && File.Exists(mencoder_path) )
                        nodeSet[0].InnerText = mencoder_path;

                    //Change mplayer path
                    XpathQuery = "//configuration//mplayer_path";
                    nodeSet = myDoc.SelectNodes(XpathQuery);
                    if( nodeSet.Count == 1 && File.Exists(mplayer_path) )
                        nodeSet[0].InnerText = mplayer_path;

                    
                    //Set of profiles handling
                    if( profileName != "" && profileName != null )
                    {
                        //Find the profile
                        //If it does not exist create it
                        XpathQuery = "//configuration//profiles//profile[@id=" + this.xpath_literal(profileName) + "]";
                        nodeSet = myDoc.SelectNodes(XpathQuery);
                        // A new profile is appended to the profiles element, which is made first
                        // when the file has none; the document is then saved and reloaded before the
                        // video and audio lookups below search it again.
                        if (nodeSet.Count == 0)
                        {
                           //Create the profile
                            XpathQuery = "//configuration//profiles";
                            nodeSet = myDoc.SelectNodes(XpathQuery);
                            if (nodeSet.Count == 0)
                            {
                                // The new element goes under the document root, and the query that
                                // follows finds it only if that root is named configuration.
                                myDoc.DocumentElement.AppendChild(myDoc.CreateElement("profiles"));
                                nodeSet = myDoc.SelectNodes(XpathQuery);
                            }

                            if (nodeSet.Count > 0)
                            {
                                XmlNode parentNode = nodeSet[0];
                                XmlElement newNode = myDoc.CreateElement("profile");
                                // SetAttribute takes the raw name; quoting is needed only where
                                // the name goes inside an XPath query.
                                newNode.SetAttribute("id", profileName);
                                parentNode.AppendChild(newNode);
                                
                            }
                            myDoc.Save(this.config_filename);
                            myDoc.Load(this.config_filename);
                        }
                        //Change video options in the profile
                        XpathQuery = "//configuration//profiles//profile[@id=" + this.xpath_literal(profileName) + "]//video";
                        nodeSet = myDoc.SelectNodes(XpathQuery);
                        // With zero or several video nodes a new one is appended to the profile.
                        if (nodeSet.Count == 1)
                        {
                            nodeSet[0].InnerText = profileVideoOpts;
                        }
                        else
                        {
                            // The profile is looked up again by id to get the element itself,
                            // which exists here because it was either found or created above.
                            XpathQuery = "//configuration//profiles//profile[@id=" + this.xpath_literal(profileName) + "]";
                            nodeSet = myDoc.SelectNodes(XpathQuery);
                            XmlNode parentNode = nodeSet[0];
                            XmlElement newNode = myDoc.CreateElement("video");
                            newNode.InnerText = profileVideoOpts;
                            parentNode.AppendChild(newNode);

                        }
                        //Change audio options in the profile
                        XpathQuery = "//configuration//profiles//profile[@id=" + this.xpath_literal(profileName) + "]//audio";
                        nodeSet = myDoc.SelectNodes(XpathQuery);
                        // Audio follows the same rule as video: a single node is overwritten,
                        // otherwise a new audio element is appended.
                        if (nodeSet.Count == 1)
                        {
                            nodeSet[0].InnerText = profileAudioOpts;
                        }
                        else
                        {
                            XpathQuery = "//configuration//profiles//profile[@id=" + this.xpath_literal(profileName) + "]";
                            nodeSet = myDoc.SelectNodes(XpathQuery);
                            XmlNode parentNode = nodeSet[0];
                            XmlElement newNode = myDoc.CreateElement("audio");
                            newNode.InnerText = profileAudioOpts;
                            parentNode.AppendChild(newNode);

                        }


                    }

                    // One save covers both the path edits and the profile edits, and subscribers
                    // are then notified through ConfigChangedEvent.
                    myDoc.Save(this.config_filename);
                    ConfigChangedEvent(this);

                }
                catch (IOException e)
                {
                    // Only IOException is caught; other exceptions from loading, querying or
                    // saving reach the caller.
                    return false;
                }



            }

            // Also reached when the config file does not exist, in which case nothing is written.
            return true;
        }

        /// <summary>
        /// Removes only the first profile with that id, and saves even when nothing matched; the
        /// return value is true once the file is saved, and false when it could not be.
        /// </summary>
        public bool delete_xml_profile(string profileName)
        {
           
            if (File.Exists(this.config_filename))
            {
                try
                {
                    XmlNodeList nodeSet;
                    
                    XmlDocument myDoc = new XmlDocument();
                    myDoc.Load(this.config_filename);
                    string XpathQuery = "//configuration//profiles";
                    nodeSet = myDoc.SelectNodes(XpathQuery);
                    if (nodeSet.Count > 0)
                    {
                        XmlNode parentNode = nodeSet[0];
                        XpathQuery = "//configuration//profiles//profile[@id=" + this.xpath_literal(profileName) + "]";
                        nodeSet = myDoc.SelectNodes(XpathQuery);
                        if (nodeSet.Count > 0)
                        {
                            // The matched profile must be a direct child of the first profiles
                            // element; otherwise RemoveChild throws, and the catch turns that into
                            // a false return.
                            parentNode.RemoveChild(nodeSet[0]);
                        }
                    }
                    myDoc.Save(this.config_filename);
                    return true;
                }
                catch
                { 
                }
            }
            // Reached when the file is missing or when any exception was caught, including a
            // failed Save.
            return false;
        }

        //Get video bitrate from the profile options

        public string parseVideoBitrate()
        {
            

            // Groups[1] holds the digits after the first vbitrate=, so vcodec=mpeg4:vbitrate=800
            // yields 800; without a match its Value is an empty string.
            string bitrate = Regex.Match(this.video_options, @"vbitrate=(\d+)", RegexOptions.Singleline).Groups[1].Value;

            if (bitrate != null && bitrate != "")
            {
                return bitrate;
            }
            else
            {
                return "";
            }


        }

        public string parseAudioBitrate()
        {


            // [^\w] requires a non-word character just before br=, so cbr:br=128 yields 128, while
            // abr=128 is skipped and br= at the very start of the string is never found.
            string bitrate = Regex.Match(this.audio_options, @"[^\w]br=(\d+)", RegexOptions.Singleline).Groups[1].Value;

            if (bitrate != null && bitrate != "")
            {
                return bitrate;
            }
            else
            {
                return "";
            }


        }

        public bool useProfileCropping()
        {


            // Needs the literal -vf, a single space, then crop= with four numbers, as in -vf
            // crop=640:352:0:64; a crop placed after another filter in the same -vf chain is not
            // matched.
            string crop = Regex.Match(this.video_options, @"-vf crop=\d+:\d+:\d+:\d+", RegexOptions.Singleline).Groups[0].Value;

            if (crop != null && crop != "")
            {
                return true;
            }
            else
            {
                return false;
            }


        }

        public bool isAudioDefinedInVideo()
        {


            // True when the video string itself names an audio codec after a non-word character,
            // as in vcodec=mpeg4:acodec=mp2.
            string audio = Regex.Match(this.video_options, @"[^\w]acodec=\w+", RegexOptions.Singleline).Groups[0].Value;

            if (audio != null && audio != "")
            {
                return true;
            }
            else
            {
                return false;
            }


        }


      
    }
}
