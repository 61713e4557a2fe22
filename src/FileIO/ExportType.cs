using System;
using System.ComponentModel;
using System.Reflection;

namespace MinPhase.FileIO
{
    /// <summary>
    /// The export presets; each description is the text shown in Export's combo box.
    /// </summary>
    static class ExportType
    {
        public enum Name
        {
            [Description("WinPCD")]
            WinPCD,
            [Description("SoundEasy")]
            SoundEasy,
            [Description("Custom")]
            Custom,
        }

        public static string GetString(Name name)
        {
            FieldInfo field = typeof(Name).GetField(name.ToString());
            return ((DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute))).Description;
        }

        /// <summary>
        /// The Name member whose description equals the text, as T, or default(T) when none does.
        /// </summary>
        public static T GetEnumFromDescriptionAttribute<T>(string description)
        {
            foreach (Name name in Enum.GetValues(typeof(Name)))
            {
                if (GetString(name) == description)
                {
                    return (T)(object)name;
                }
            }
            return default(T);
        }
    }
}
