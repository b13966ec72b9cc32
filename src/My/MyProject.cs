namespace WindowsApplication1.My {

    // The My module that the Visual Basic compiler makes: the one application of the program.
    internal static class MyProject {
        private static readonly MyApplication application = new MyApplication();

        internal static MyApplication Application {
            get {
                return application;
            }
        }
    }

    internal static class MySettingsProperty {
        internal static MySettings Settings {
            get {
                return MySettings.Default;
            }
        }
    }
}
