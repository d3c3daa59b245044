/*
 * Localizable item: bound to an object, it supplies a term, parameters and a settable plural
 * value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZenveVik.I2Localization
{
	public interface ILocalizable
	{
		void Initialize(object linkedObject);

		string GetTerm();

		IEnumerable<I2LocParamValue> GetParams();

		string ValueUseForPlural { get; set; }
	}
}
