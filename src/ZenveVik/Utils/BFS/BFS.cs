/*
 * Abstract breadth-first search from Start over IBFSNode neighbours. Calculate clears the last
 * run, then GetAroundNodes expands one level per recursive call, filtering neighbours by level
 * count, summed ground distance, the visited set and availability, and AddNode records a BFSData
 * for each accepted node. A final pass lets the subclass attach extra nodes to each record through
 * GetAdditionnalNodes and gathers everything into allResults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Sirenix.Utilities;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace ZenveVik.Utils.BFS
{
	public abstract class BFS<T> where T : class, IBFSNode<T>
	{
		// public properties
		public bool returnStart;
		/// <summary>
		/// Null turns a limit off; range counts levels out from Start and distance bounds the
		/// summed XZ path length.
		/// </summary>
		public int? range;
		public float? distance;

		// methods to override
		protected abstract void Setup();
		protected abstract IEnumerable<T> GetAdditionnalNodes(BFSData<T> data);

		// protected variables
		protected int currentRange = 0;
		protected bool debug;

		public HashSet<T> allowedNodes = new HashSet<T>();
		public HashSet<T> exceptedNodes = new HashSet<T>();
		public HashSet<T> superNodes = new HashSet<T>();
		public HashSet<Func<T, bool>> constraints = new HashSet<Func<T, bool>>();
		protected HashSet<T> results = new HashSet<T>();
		protected HashSet<T> allResults = new HashSet<T>();
		protected HashSet<BFSData<T>> resultsData = new HashSet<BFSData<T>>();
		protected Dictionary<T, BFSData<T>> resultsDataByNode = new Dictionary<T, BFSData<T>>();

		// methods
		protected BFS(T start)
		{
			Start = start;
			Setup();
		}

		public T Start { get; private set; }
		public void SetDebug(bool value)
		{
			debug = value;
		}

		/// <summary>
		/// Sets are cleared in place, so collections already handed out by GetNodes and the other
		/// getters are emptied too.
		/// </summary>
		protected void Reset()
		{
			results.Clear();
			allResults.Clear();
			resultsData.Clear();
			resultsDataByNode.Clear();
			currentRange = 0;
		}

		public virtual void AddConstraint(Func<T, bool> constraint)
		{
			constraints.Add(constraint);
		}


		public void Calculate()
		{
			Reset();
			if (exceptedNodes.Contains(Start))
				return;
			HashSet<T> currentNodes = new HashSet<T>() { Start };

			if (returnStart)
			{
				AddNode(null, Start, 0, 0f);
				results.Add(Start);
			}

			GetAroundNodes(currentNodes);

			// Extra nodes already in results are skipped; when several records claim the same
			// extra node, the first keeps its resultsDataByNode entry.
			foreach (var node in resultsData)
			{
				foreach (var additionalNode in GetAdditionnalNodes(node))
				{
					if (results.Contains(additionalNode))
						continue;

					node.nodes.Add(additionalNode);
					if (!resultsDataByNode.ContainsKey(additionalNode))
						resultsDataByNode.Add(additionalNode, node);
				}

				allResults.Add(node.node);
				allResults.AddRange(node.nodes);
			}
		}

		private void AddNode(T parent, T node, int range, float distance)
		{
			var resultNodeData = GetNodeData(node);

			// An existing record survives only if its distance is strictly shorter; an equal or
			// longer one is overwritten, so with no distance limit, where every distance is 0, the
			// last parent seen wins.
			if (resultNodeData != null && resultNodeData.node == node && resultNodeData.totalDistance < distance)
				return;
			if (resultNodeData == null)
				resultNodeData = new BFSData<T>(node);
			resultNodeData.parent = parent;
			resultNodeData.parentData = GetNodeData(parent);
			resultNodeData.range = range;
			resultNodeData.totalDistance = distance;
			resultsData.Add(resultNodeData);
			resultsDataByNode.Remove(resultNodeData.node);
			resultsDataByNode.Add(resultNodeData.node, resultNodeData);
		}

		private float GetDistance(T parent, T node)
		{
			var nodePos = node.GetPosition();
			nodePos.y = 0;
			// Heights are flattened. With no parent record, as for Start when returnStart is
			// false, the step is measured from Start; otherwise it adds to the parent's total:
			// Start (0,0,0), A (3,0,0), B (3,0,4) gives B 3 + 4 = 7.
			if (parent == null)
			{
				var startPos = Start.GetPosition();
				startPos.y = 0;
				return Vector3.Distance(startPos, nodePos);
			}

			var parentData = GetNodeData(parent);
			if (parentData == null)
			{
				var startPos = Start.GetPosition();
				startPos.y = 0;
				return Vector3.Distance(startPos, nodePos);
			}

			var parentPos = parent.GetPosition();
			parentPos.y = 0;
			return parentData.totalDistance + Vector3.Distance(parentPos, nodePos);
		}

		private void GetAroundNodes(IEnumerable<T> nodes)
		{
			currentRange++;
			HashSet<T> resultNodes = new HashSet<T>();

			foreach (var node in nodes)
			{
				var connectedNodes = GetConnectedNodes(node);

				foreach (var connectedNode in connectedNodes)
				{
					var connectedNodeDistance = 0f;

					if (distance != null)
						connectedNodeDistance = GetDistance(node, connectedNode);

					if (connectedNode == Start)
						continue;
					if (range != null && currentRange > range)
						continue;
					// Nodes up to 0.01 past the limit still pass.
					if (distance != null && connectedNodeDistance > distance + 0.01f)
						continue;
					if (results.Contains(connectedNode))
						continue;
					// superNodes skip availability and AdditionnalCheck but still obey the level,
					// distance and visited checks.
					if (!superNodes.Contains(connectedNode))
					{
						if (!IsAvailable(connectedNode) || !AdditionnalCheck(node, connectedNode))
							continue;
					}
					resultNodes.Add(connectedNode);
					AddNode(node, connectedNode, currentRange, connectedNodeDistance);
				}
			}

			// results grows only after the whole level, so a node reached from two nodes of one
			// level goes through AddNode twice.
			foreach (var resultNode in resultNodes)
				results.Add(resultNode);

			if (resultNodes.Count > 0)
				GetAroundNodes(resultNodes);
		}

		protected virtual HashSet<T> GetConnectedNodes(T node)
		{
			return node.GetBFSConnectedNodes();
		}

		protected virtual bool AdditionnalCheck(T parent, T node)
		{
			return true;
		}

		private bool IsAvailable(T node)
		{
			if (exceptedNodes.Contains(node))
				return false;
			// A non-empty allowedNodes acts as a whitelist, and any constraint returning true
			// rejects the node.
			if (allowedNodes.Count > 0 && !allowedNodes.Contains(node))
				return false;

			bool noConstraints = true;

			foreach (var constraint in constraints)
			{
				if (constraint(node))
				{
					noConstraints = false;
					break;
				}
			}

			if (!noConstraints)
				return false;
			return true;
		}

		public HashSet<T> GetNodes()
		{
			return this.results;
		}

		public HashSet<T> GetAllNodes()
		{
			return this.allResults;
		}

		public HashSet<BFSData<T>> GetNodesData()
		{
			return this.resultsData;
		}

		public BFSData<T> GetNodeData(T node)
		{
			if (node == null)
				return null;
			resultsDataByNode.TryGetValue(node, out BFSData<T> value);
			return value;
		}

		[Conditional("DEBUG_BUILD")]
		private void Log(object message)
		{
			if (!debug)
				return;
			Debug.Log(message);
		}
	}
}
