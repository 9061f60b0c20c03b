/*
 * Declares a COM interface that managed code calls by late binding through IDispatch, exposing a
 * shortcut object's full name, description, icon location and target path as strings, plus a Save
 * method. A caller gets an object implementing it from COM, reads or sets these properties and
 * calls Save; none of the members have managed bodies.
 */
namespace IWshRuntimeLibrary
{
    /// <summary>
    /// The Guid identifies the COM interface, TypeIdentifier lets the runtime treat this
    /// declaration as the same type as any other carrying that Guid, and DefaultMember makes
    /// FullName the member a late-bound call reaches when no member is named.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImport]
    [global::System.Reflection.DefaultMember("FullName")]
    [global::System.Runtime.InteropServices.TypeIdentifier]
    [global::System.Runtime.InteropServices.InterfaceType(global::System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    [global::System.Runtime.InteropServices.Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    public interface IWshShortcut
    {
        /// <summary>
        /// Read-only, with dispatch id 0, the standard default-member id, which agrees with the
        /// DefaultMember attribute above.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(0)]
        string FullName
        {
            [global::System.Runtime.InteropServices.DispId(0)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

        /// <summary>
        /// Each string crosses the COM boundary as a BSTR in both directions, and InternalCall
        /// marks the accessors as supplied by the runtime through COM rather than by managed code.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1001)]
        string Description
        {
            [global::System.Runtime.InteropServices.DispId(1001)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispId(1001)]
            [param: global::System.Runtime.InteropServices.In]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        [global::System.Runtime.InteropServices.DispId(1003)]
        string IconLocation
        {
            [global::System.Runtime.InteropServices.DispId(1003)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispId(1003)]
            [param: global::System.Runtime.InteropServices.In]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Calls are routed by these dispatch ids alone, so each must match the id the COM object
        /// exposes for the call to reach the intended member.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(1005)]
        string TargetPath
        {
            [global::System.Runtime.InteropServices.DispId(1005)]
            [return: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispId(1005)]
            [param: global::System.Runtime.InteropServices.In]
            [param: global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            set;
        }

        /// <summary>
        /// Takes no arguments and returns nothing; it is dispatched by id like the properties.
        /// </summary>
        [global::System.Runtime.InteropServices.DispId(2001)]
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Save();
    }
}
