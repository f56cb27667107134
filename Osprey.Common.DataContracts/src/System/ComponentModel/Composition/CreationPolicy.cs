/*
 * Declares an internal creation policy enum whose only member is NonShared.
 */
namespace System.ComponentModel.Composition {
	internal enum CreationPolicy {
		NonShared,
	}
}
