/*
 * Pairs a function that produces validation errors with the property names it covers; the names
 * are copied into a new list, so later changes to the passed array don't reach it.
 */
using System;
using System.Collections.Generic;
using Osprey.Common.DataContracts.Interfaces;

namespace Osprey.Common.DataContracts.Framework
{
	public class CustomValidation : ICustomValidation
	{
		public Func<IEnumerable<IValidationError>> ValidationFunc { get; private set; }

		public IList<string> PropertyNames { get; private set; }

		public CustomValidation(Func<IEnumerable<IValidationError>> validationFunc, params string[] propertyNames)
		{
			ValidationFunc = validationFunc;
			PropertyNames = new List<string>(propertyNames);
		}
	}
}
