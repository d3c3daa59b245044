using UnityEngine;

/// <summary>
/// Masks and indices of the layers of EngineConfig, and the obstacle levels they stand for.
/// </summary>
public static class Engine3DLayer
{
	private static readonly EngineConfig.ENVIRONMENT[] OBSTACLES =
	{
		EngineConfig.ENVIRONMENT.Obstacle1,
		EngineConfig.ENVIRONMENT.Obstacle2,
		EngineConfig.ENVIRONMENT.Obstacle3,
		EngineConfig.ENVIRONMENT.Obstacle4
	};

	public static int GetLayerIndex(EngineConfig.ENVIRONMENT environment)
	{
		return LayerMask.NameToLayer(environment.ToString());
	}

	/// <summary>
	/// The mask of the layers given.
	/// </summary>
	public static int GetLayerMask(params EngineConfig.ENVIRONMENT[] environments)
	{
		int mask = 0;
		if (environments == null)
		{
			return mask;
		}

		foreach (EngineConfig.ENVIRONMENT environment in environments)
		{
			int layer = GetLayerIndex(environment);
			if (layer >= 0)
			{
				mask |= 1 << layer;
			}
		}
		return mask;
	}

	/// <summary>
	/// The mask of the obstacles of the level or higher: level 0 or 1 gives every obstacle, a level
	/// above 4 gives 0 (nothing blocks).
	/// </summary>
	public static int GetLayersMaskSuperiorOrEqual(int level)
	{
		int mask = 0;
		for (int i = 0; i < OBSTACLES.Length; i++)
		{
			if (i + 1 >= level)
			{
				mask |= GetLayerMask(OBSTACLES[i]);
			}
		}
		return mask;
	}

	/// <summary>
	/// The level of the obstacle layer, from 1 to 4; 0 for a layer that is no obstacle.
	/// </summary>
	public static int GetObstacleLevel(int layer)
	{
		for (int i = 0; i < OBSTACLES.Length; i++)
		{
			if (GetLayerIndex(OBSTACLES[i]) == layer)
			{
				return i + 1;
			}
		}
		return 0;
	}

	public static bool LayerIsObstacle(int layer)
	{
		return GetObstacleLevel(layer) > 0;
	}
}
