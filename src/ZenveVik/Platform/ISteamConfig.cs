/*
 * Platform config exposing a numeric application id.
 */
using UnityEngine;

namespace ZenveVik.Platform
{
	public interface ISteamConfig : IPlatformConfig
	{
		uint GetAppId();
	}
}
