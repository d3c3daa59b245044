using System;
using System.Collections;
using System.Collections.Generic;
using Mechanicus.Data.Entities;
using Mechanicus.Dungeon;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Blackbox.Tasks;
using Mechanicus.Dungeon.Entities;
using UnityEngine;
using Xunit;
using ZenveVik.Engine3D;

namespace Game.Tests
{
    /// <summary>
    /// Builds the objects of the dungeon's scenes for the model tests: sides, unit data assets and
    /// units put together as a prefab holds them (a model renderer, a Node, the unit's node
    /// component, the game's data binding of its kind if any) and readied by the game's TaskObjectInitialize; runs tasks through the blackbox.
    /// </summary>
    public static class DungeonUnits
    {
        public static Player Side(Faction.TYPE type, string name)
        {
            Faction faction = ScriptableObject.CreateInstance<Faction>();
            faction.type = type;
            faction.name = name;
            faction.relations = new Faction.FactionRelation[0];
            Player player = ScriptableObject.CreateInstance<Player>();
            player.Set("faction", faction);
            player.name = name;
            return player;
        }

        /// <summary>Each side sees the other as hostile and itself as the same side.</summary>
        public static void Hostile(Player a, Player b)
        {
            a.Faction.relations = new[]
            {
                new Faction.FactionRelation { otherFaction = a.Faction, relation = Faction.RELATION_TYPE.SAME },
                new Faction.FactionRelation { otherFaction = b.Faction, relation = Faction.RELATION_TYPE.HOSTILE }
            };
            b.Faction.relations = new[]
            {
                new Faction.FactionRelation { otherFaction = b.Faction, relation = Faction.RELATION_TYPE.SAME },
                new Faction.FactionRelation { otherFaction = a.Faction, relation = Faction.RELATION_TYPE.HOSTILE }
            };
        }

        public static T UnitData<T>(string unitName, int health, int armorPhysical, int armorEnergetic) where T : EntityControllableDataBase
        {
            T data = ScriptableObject.CreateInstance<T>();
            data.name = unitName;
            data.unitName = unitName;
            data.life = new EntityLife().Set("health", health).Set("armorPhysical", armorPhysical).Set("armorEnergetic", armorEnergetic);
            return data;
        }

        /// <summary>
        /// A servitor, which no scene binding holds: its entity is bound to the woken object, then the
        /// object is readied, as a spawn does.
        /// </summary>
        public static NodeServitor Servitor(ServitorDataBase data, Player player, Vector3 position)
        {
            NodeServitor node = UnitObject<NodeServitor>(data, player, position, 1);
            IEntity entity = new Servitor();
            entity.RefData = data;
            entity.Setup(node.gameObject);
            Run(new TaskObjectInitialize(node.gameObject));
            return node;
        }

        public static NodeNecronWarrior NecronWarrior(NecronDataBase data, Player player, Vector3 position, int size = 1)
        {
            return Unit<NodeNecronWarrior, NecronWarrior, NecronWarriorDataMb>(data, player, position, size);
        }

        /// <summary>
        /// The object that stands for a side in the dungeon, holding its buffs and attributes.
        /// </summary>
        public static NodePlayer PlayerNode(Player player)
        {
            GameObject go = new GameObject(player.name);
            go.SetActive(false);
            go.AddComponent<Node>();
            NodePlayer nodePlayer = go.AddComponent<NodePlayer>();
            nodePlayer.data.player = player;
            go.SetActive(true);
            Run(new TaskObjectInitialize(go));
            return nodePlayer;
        }

        /// <summary>
        /// A unit object as its prefab holds it, with the game's scene binding of its kind, readied
        /// the way a level start does.
        /// </summary>
        public static TNode Unit<TNode, TEntity, TDataMb>(EntityDataBase data, Player player, Vector3 position, int size = 1)
            where TNode : MonoBehaviour, INode
            where TEntity : class, IEntity, new()
            where TDataMb : EntityDataMb<TNode, TEntity>
        {
            TNode node = UnitObject<TNode>(data, player, position, size);
            TEntity entity = new TEntity();
            entity.RefData = data;
            node.gameObject.AddComponent<TDataMb>().entity = entity;
            Run(new TaskObjectInitialize(node.gameObject));
            return node;
        }

        /// <summary>The woken object of a unit as its prefab holds it: a model renderer, a Node, the unit's node component.</summary>
        static TNode UnitObject<TNode>(EntityDataBase data, Player player, Vector3 position, int size) where TNode : MonoBehaviour, INode
        {
            GameObject go = new GameObject(data.name);
            go.SetActive(false);
            go.transform.position = position;
            go.AddComponent<NodeRenderer3D>();
            go.AddComponent<Node>().size = size;
            TNode node = go.AddComponent<TNode>();
            // The side is set on the unit's data in the prefab.
            node.Data.Set("player", player);
            go.SetActive(true);
            return node;
        }

        /// <summary>
        /// Runs the task in a blackbox routine, then plays the frames until it has ended and the
        /// timeline has played its steps; fails on any error the engine logged meanwhile.
        /// </summary>
        public static void Run(ITask task, int maxFrames = 300)
        {
            List<string> errors = new List<string>();
            Application.LogCallback listener = (condition, stackTrace, type) =>
            {
                if (type == LogType.Exception || type == LogType.Error)
                {
                    errors.Add(condition + "\n" + stackTrace);
                }
            };
            Application.logMessageReceived += listener;
            try
            {
                bool done = false;
                BlackboxManager.StartBlackboxRoutine(Then(BlackboxManager.Execute(task, null), () => done = true));
                bool ended = EngineLoop.RunUntil(() => done && BlackboxManager.timeline.IsEmpty(), maxFrames);
                Assert.True(errors.Count == 0, string.Join("\n", errors));
                Assert.True(ended, task + " did not end");
            }
            finally
            {
                Application.logMessageReceived -= listener;
            }
        }

        private static IEnumerator Then(IEnumerator routine, Action end)
        {
            yield return routine;
            end();
        }
    }
}
