using System.IO;
using System.Runtime.Serialization;
using Microsoft.Win32;
using SensorCore;

namespace SensorShared
{
    /// <summary>
    /// The user's settings, kept in config.xml. The fields are serialized, so loading calls no
    /// setter.
    /// </summary>
    [DataContract]
    public class AppDataConfig
    {
        private const string RunKey = @"Software\Microsoft\Windows\CurrentVersion\Run";
        private static readonly DataContractSerializer Serializer = new DataContractSerializer(typeof(AppDataConfig));
        private static AppDataConfig _instance;

        [DataMember]
        private bool _enableAutoStart;

        [DataMember]
        private bool _alternateRecognitionMode;

        private static string ConfigFile => Path.Combine(Directories.AppData, "config.xml");

        public static AppDataConfig Instance
        {
            get
            {
                if (_instance == null)
                {
                    if (File.Exists(ConfigFile))
                        using (var stream = File.OpenRead(ConfigFile))
                            _instance = (AppDataConfig)Serializer.ReadObject(stream);
                    else
                        _instance = new AppDataConfig();
                }
                return _instance;
            }
        }

        /// <summary>Also writes or removes the Run value that starts the Sensor with Windows.</summary>
        public bool EnableAutoStart
        {
            get { return _enableAutoStart; }
            set
            {
                _enableAutoStart = value;
                using (var run = Registry.CurrentUser.CreateSubKey(RunKey))
                {
                    if (value)
                        run.SetValue("ZENDADEX Sensor", "\"" + Path.Combine(Directories.ProgramData, "Sensor.exe") + "\"");
                    else
                        run.DeleteValue("ZENDADEX Sensor", false);
                }
                Save();
            }
        }

        public bool AlternateRecognitionMode
        {
            get { return _alternateRecognitionMode; }
            set
            {
                _alternateRecognitionMode = value;
                Save();
            }
        }

        private void Save()
        {
            Directory.CreateDirectory(Directories.AppData);
            using (var stream = File.Create(ConfigFile))
                Serializer.WriteObject(stream, this);
        }
    }
}
