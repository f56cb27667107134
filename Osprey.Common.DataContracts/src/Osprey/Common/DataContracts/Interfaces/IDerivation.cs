namespace Osprey.Common.DataContracts.Interfaces {
	/// <summary>
	/// 	Documents the basic mutations the database providers' structural handlers can apply
	/// 	to data. These will be supplied by the caller to the structural handler.
	/// </summary>
	/// <remarks>
	/// 	REQ FOR IMPLEMENTORS:
	/// 	Please avoid making these mutating types "specialists". That is, please avoid anything
	/// 	that will store a special set of inputs to produce a special set of outputs - they should
	/// 	be data agnostic. IE: Don't do:
	/// 
	/// 	IDerivation{TRow}
	/// 
	/// 	/Please/. I don't want a nightmare of an interface, and donc forcer a lot of complexities
	/// 	on the implementors of this library (me, namely). These should operate on objects - that's
	/// 	it. If possible, don't use a template type anywhere, at all, within a derivation to keep the
	/// 	generality of this library intact.
	/// </remarks>
	public interface IDerivation {
		/// <summary>
		/// Performs a transformation on an object.
		/// </summary>
		/// <param name="input">The input value.</param>
		/// <remarks>
		/// Make sure it's not null!
		/// </remarks>
		/// <returns>The transformed version of the input value.</returns>
		object Derive(object input);

		/// <summary>Gets or sets the name of the destination field.</summary>
		string DestFieldName { get; set; }

		/// <summary>Gets or sets the name of the source field.</summary>
		string SourceFieldName { get; set; }
	}
}
