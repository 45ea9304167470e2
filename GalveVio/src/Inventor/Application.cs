/*
 * Declares COM automation interfaces, all dispatched through IDispatch, that form a short call
 * path: Application hands out a TransientGeometry object, its CreateVector builds Vector objects
 * from three coordinates, and Vector.DotProduct combines two of them into a scalar. A caller has
 * to get TransientGeometry first, because these interfaces offer no other way to obtain a Vector.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Inventor
{
	[ComImportAttribute()]
	[GuidAttribute("70109AA0-63C1-11D2-B78B-0060B0EC020B")]
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
	[DefaultMemberAttribute("Type")]
	public partial interface Application
	{
		/// <summary>
		/// Read-only property that returns an interface pointer, which is the entry point for
		/// creating vectors.
		/// </summary>
		TransientGeometry TransientGeometry
		{
			[MethodImpl(MethodImplOptions.PreserveSig)]
			[DispId(50331959)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

	}


	[ComImportAttribute()]
	[GuidAttribute("97ECB3AE-6C6E-4D8A-A91E-564314494EB8")]
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
	public partial interface TransientGeometry
	{
		/// <summary>
		/// All three coordinates are optional and default to 0.0, so CreateVector() gives the zero
		/// vector and CreateVector(1) gives (1, 0, 0).
		/// </summary>
		[DispIdAttribute(67126919)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Vector CreateVector(
			[In, Optional, DefaultParameterValue(0.0)] double XCoord,
			[In, Optional, DefaultParameterValue(0.0)] double YCoord,
			[In, Optional, DefaultParameterValue(0.0)] double ZCoord);

	}


	[ComImportAttribute()]
	[GuidAttribute("CB69F174-558E-11D3-B793-0060B0F159EF")]
	[InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
	[DefaultMemberAttribute("GetVectorData")]
	public partial interface Vector
	{
		/// <summary>
		/// Takes a second Vector as a COM interface and returns the scalar product; for (1, 2, 0)
		/// and (3, 1, 5) that is 1·3 + 2·1 + 0·5 = 5.
		/// </summary>
		[DispIdAttribute(67111504)]
		[MethodImpl(MethodImplOptions.PreserveSig)]
		double DotProduct(
			[In, MarshalAs(UnmanagedType.Interface)] Vector Argument);

	}

}
