namespace WindowsApplication1.My {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    
    /// <summary>
    /// MyApplication
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [GeneratedCode("MyTemplate", "8.0.0.0")]
    internal partial class MyApplication : Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase {
    }
}
