/*
 * Property attribute holding an order number; left unset, CallerLineNumber fills in the source
 * line where the attribute is written, so properties sort by their position.
 */
using System;
using System.Runtime.CompilerServices;

namespace Osprey.Common.DataContracts
{
	[AttributeUsage(AttributeTargets.Property,
		Inherited = false, AllowMultiple = false)]
	public sealed class OrderAttribute : Attribute
	{
		readonly int order_;
		public OrderAttribute([CallerLineNumber] int order = 0)
		{
			order_ = order;
		}
		public int Order { get { return order_; } }
	}
}
