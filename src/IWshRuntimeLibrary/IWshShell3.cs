/*
 * Declares the shell object's dispatch interface with just two members, the special-folder
 * collection and shortcut creation. Each call is resolved by its DispId alone, so these numbers
 * must match the shell object's type library. The GUID is the same one the WshShell coclass
 * interface carries.
 */
namespace IWshRuntimeLibrary
{
    /// <summary>
    /// Holds only the members that are called, so calls go through IDispatch by these DispIds
    /// and not by vtable slot.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeIdentifier]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.Guid("41904400-BE18-11D3-A28B-00104BD35090")]
    public interface IWshShell3
    {
        /// <summary>
        /// The property is looked up by the number 100, not by its name.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(100)]
        IWshCollection SpecialFolders
        {
            // The getter repeats the DispId; the interface pointer it returns is wrapped as
            // IWshCollection, whose Item is then invoked by its own DispId.
            [global::System.Runtime.InteropServices.DispId(100)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Interface)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// The link path goes in as a BSTR and the shortcut comes back as a bare IDispatch object,
        /// so its members can only be reached late-bound.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1002)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.IDispatch)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object CreateShortcut([global::System.Runtime.InteropServices.In] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string PathLink);
    }
}
