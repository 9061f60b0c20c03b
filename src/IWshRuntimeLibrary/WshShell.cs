namespace IWshRuntimeLibrary
{
    /// <summary>
    /// The coclass interface of the Windows Script Host shell object: new WshShell() activates
    /// the class WshShellClass names and hands back its IWshShell3.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.Guid("41904400-BE18-11D3-A28B-00104BD35090")]
    [global::System.Runtime.InteropServices.CoClass(typeof(WshShellClass))]
    public interface WshShell : IWshShell3
    {
    }

    /// <summary>
    /// The registered shell object, created by its CLSID.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.Guid("72C24DD5-D70A-438B-8A42-98424B88AFB8")]
    public class WshShellClass
    {
    }
}
