using System.CodeDom.Compiler;
using System.ComponentModel;

namespace HighlightDuplicateRows_PI.My
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.14.0.0")]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal sealed partial class MySettings : global::System.Configuration.ApplicationSettingsBase
    {
        private static MySettings _defaultInstance;

        static MySettings()
        {
            _defaultInstance = ((MySettings)global::System.Configuration.ApplicationSettingsBase.Synchronized(new MySettings()));
        }

        public MySettings()
        {
        }

        public static MySettings Default
        {
            get
            {
                return _defaultInstance;
            }
        }
    }
}
