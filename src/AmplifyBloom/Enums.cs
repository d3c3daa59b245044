/*
 * Enumerations that select bloom options: aperture shape, glare and star presets, threshold size,
 * upscale quality, debug view, precision, log level and demo UI action. Each enum numbers its
 * members implicitly from 0 in order, so inserting a member shifts every later value.
 */
using System;


namespace AmplifyBloom
{
	public enum ApertureShape
	{
		Square,
		Hexagon,
		Octagon,
	};

	public enum GlareLibType
	{
		CheapLens,
		CrossScreen,
		CrossScreenSpectral,
		SnowCross,
		SnowCrossSpectral,
		SunnyCross,
		SunnyCrossSpectral,
		VerticalSlits,
		HorizontalSlits,
		Custom
	};

	public enum StarLibType
	{
		Cross,
		Cross_Filter,
		Snow_Cross,
		Vertical,
		Sunny_Cross,
	};

	public enum MainThresholdSizeEnum
	{
		Full,
		Half,
		Quarter
	};

	public enum UpscaleQualityEnum
	{
		Realistic,
		Natural
	};

	public enum DebugToScreenEnum
	{
		None,
		Bloom,
		MainThreshold,
		FeaturesThreshold,
		TemporalFilter,
		BokehFilter,
		LensFlare,
		LensGlare,
		LensDirt,
		LensStarburst,
	};

	public enum PrecisionModes
	{
		Low,
		High
	};

	public enum LogType
	{
		Normal,
		Warning,
		Error
	};

	public enum DemoUIElementAction
	{
		Press,
		Slide
	};

	/// <summary>
	/// Internal contract for items that can be told to tear themselves down through Destroy.
	/// </summary>
	interface IAmplifyItem
	{
		void Destroy();
	}
}
