/*
 * Platform config with key, app and achievement identifiers, plus a callback taking the detected
 * SystemLanguage.
 */
using UnityEngine;

namespace ZenveVik.Platform
{
	public interface IOriginConfig : IPlatformConfig
	{
		string GetSecurityKey();
		string GetAppId();
		string GetAchievementSetId();

		string GetAchievementCode();

		void OnLanguageInfoSucceeded( SystemLanguage language );
	}
}
