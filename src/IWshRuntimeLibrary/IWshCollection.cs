/*
 * Declares the Windows Script Host collection as an IDispatch-only COM interface, so the runtime
 * calls Item late-bound by DispId 0 instead of through a vtable slot.
 */
namespace IWshRuntimeLibrary
{
    /// <summary>
    /// Holds only Item, so it is called through IDispatch by its DispId.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Runtime.InteropServices.TypeIdentifier]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.Guid("F935DC27-1CF0-11D0-ADB9-00C04FD58A0B")]
    public interface IWshCollection
    {
        /// <summary>
        /// DispId 0 makes Item the default member; the index goes in as a VARIANT and the result
        /// comes back as one.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(0)]
        [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.Struct)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object Item([global::System.Runtime.InteropServices.In] ref object Index);
    }
}
