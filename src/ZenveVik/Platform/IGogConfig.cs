/*
 * Platform config adding client id and client secret accessors.
 */
using UnityEngine;

namespace ZenveVik.Platform
{
	public interface IGogConfig : IPlatformConfig
	{
		string GetClientId();
		string GetClientSecret();
	}
}
