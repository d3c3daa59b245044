/// <summary>
/// Layers of the 3D scenes, named as the engine's layers are: each value's name is the name of
/// its layer.
/// </summary>
public static class EngineConfig
{
	public enum ENVIRONMENT
	{
		Default,
		Ground,
		/// <summary>
		/// Obstacles from the lowest (1) to the highest (4); a line of sight of a given level is
		/// blocked by obstacles of that level or higher.
		/// </summary>
		Obstacle1,
		Obstacle2,
		Obstacle3,
		Obstacle4,
		/// <summary>
		/// Scenery that fades out when it hides what the camera looks at.
		/// </summary>
		Fade,
		/// <summary>
		/// Walls the camera may not pass through.
		/// </summary>
		CameraWall,
		GameObj
	}

	/// <summary>
	/// The layer that the camera and the pointer take as the floor.
	/// </summary>
	public static ENVIRONMENT groundLayer = ENVIRONMENT.Ground;
}
