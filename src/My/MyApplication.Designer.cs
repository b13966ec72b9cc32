namespace WindowsApplication1.My {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    
    /// <summary>
    /// MyApplication
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("MyTemplate", "8.0.0.0")]
    internal partial class MyApplication : Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase {
        [System.Diagnostics.DebuggerStepThrough()]
        public MyApplication() : base(Microsoft.VisualBasic.ApplicationServices.AuthenticationMode.Windows) {
            this.IsSingleInstance = false;
            this.EnableVisualStyles = true;
            this.SaveMySettingsOnExit = true;
            this.ShutdownStyle = Microsoft.VisualBasic.ApplicationServices.ShutdownMode.AfterMainFormCloses;
        }

        [System.Diagnostics.DebuggerStepThrough()]
        protected override void OnCreateMainForm() {
            this.MainForm = new global::WindowsApplication1.allmounts();
        }

        [System.STAThread()]
        internal static void Main(string[] args) {
            MyProject.Application.Run(args);
        }
    }
}
