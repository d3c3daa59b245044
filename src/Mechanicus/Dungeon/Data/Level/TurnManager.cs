using System;
using System.Collections.Generic;
using Mechanicus.Dungeon.Blackbox;
using Mechanicus.Dungeon.Data.Attributes;
using Mechanicus.Dungeon.Entities;
using UnityEngine;

namespace Mechanicus.Dungeon.Data.Level
{
    /// <summary>
    /// Turn order of the running battle. The list holds the entries of the current full turn in
    /// the order they are played (units' turns and timed buffs, by initiative, highest first) and
    /// always ends with the end-of-turn entry. The current entry is the one being played; Next
    /// moves to the following entry, and once the end-of-turn entry is reached NewTurn starts the
    /// next full turn.
    /// </summary>
    public class TurnManager : MonoBehaviour
    {
        /// <summary>
        /// The entry closing a full turn: always the last of the list. It has no initiative of its
        /// own, so it answers the default one it is asked with.
        /// </summary>
        [Serializable]
        public class TurnEntityEnd : ITurnEntity
        {
            public bool IsDelayed
            {
                get { return false; }
            }

            public int GetInitiative(int defaultInitiative = 0)
            {
                return defaultInitiative;
            }

            public override string ToString()
            {
                return "TurnEntityEnd";
            }
        }

        // -------------------------------------------------------------------------------------------------------------
        // --- Fields

        /// <summary>
        /// Set when a new full turn starts; the unit taking control saves the game and clears it.
        /// </summary>
        [NonSerialized]
        public bool needAutosave;

        [SerializeField]
        private int nbTurn;

        [SerializeField]
        private List<ITurnEntity> turnEntities = new List<ITurnEntity>();

        [NonSerialized]
        private ITurnEntity currentTurnEntity;

        /// <summary>
        /// Index of the entry being played, or of the slot just before the next one to play when
        /// the current entry left its place (removed or delayed); -1 before the first entry.
        /// </summary>
        [NonSerialized]
        private int position = -1;

        // -------------------------------------------------------------------------------------------------------------
        // --- Turn number

        /// <summary>
        /// Number of the full turn being played; 0 before the first turn starts.
        /// </summary>
        public int GetTurnNumber()
        {
            return nbTurn;
        }

        public void SetNbTurn(int value)
        {
            nbTurn = value;
        }

        // -------------------------------------------------------------------------------------------------------------
        // --- Queries

        public int Count
        {
            get { return GetList().Count; }
        }

        /// <summary>
        /// A copy of the turn order, end-of-turn entry included, so the caller may keep it (e.g. in
        /// a save) while the battle goes on.
        /// </summary>
        public List<ITurnEntity> GetTurnEntities()
        {
            return new List<ITurnEntity>(GetList());
        }

        /// <summary>
        /// The turns of one unit in play order; empty when it has none.
        /// </summary>
        public List<ITurnEntity> GetTurnEntities(INodePlayable nodePlayable)
        {
            List<ITurnEntity> result = new List<ITurnEntity>();
            if (nodePlayable == null)
            {
                return result;
            }

            foreach (ITurnEntity turnEntity in GetList())
            {
                TurnEntityControllable turnEntityControllable = turnEntity as TurnEntityControllable;
                if (turnEntityControllable != null && (object)turnEntityControllable.NodeControllable == nodePlayable)
                {
                    result.Add(turnEntity);
                }
            }

            return result;
        }

        /// <summary>
        /// The entries still to be played in this full turn after the current one, end-of-turn
        /// entry excluded.
        /// </summary>
        public List<ITurnEntity> GetNextTurnEntities()
        {
            List<ITurnEntity> list = GetList();
            List<ITurnEntity> result = new List<ITurnEntity>();
            for (int i = Mathf.Max(0, position + 1); i < list.Count; i++)
            {
                if (!(list[i] is TurnEntityEnd))
                {
                    result.Add(list[i]);
                }
            }

            return result;
        }

        /// <summary>
        /// The entry being played; null before the first turn starts (during deployment).
        /// </summary>
        public ITurnEntity GetCurrentTurnEntity()
        {
            return currentTurnEntity;
        }

        /// <summary>
        /// The entry closing the full turn; it is created when the list has none.
        /// </summary>
        public ITurnEntity GetTurnEntityEndTurn()
        {
            return EnsureEndEntry();
        }

        public bool IsEndTurn(ITurnEntity turnEntity)
        {
            return turnEntity is TurnEntityEnd;
        }

        public bool Contains(ITurnEntity turnEntity)
        {
            return turnEntity != null && GetList().Contains(turnEntity);
        }

        public int IndexOf(ITurnEntity turnEntity)
        {
            return turnEntity == null ? -1 : GetList().IndexOf(turnEntity);
        }

        /// <summary>
        /// The unit's initiative attribute, rounded.
        /// </summary>
        public static int GetInitiative(INodeControllable nodeControllable)
        {
            if (nodeControllable == null || nodeControllable.GetAttributes() == null)
            {
                return 0;
            }

            return Mathf.RoundToInt(nodeControllable.GetAttributes().GetValue<AttributeInitiative>());
        }

        // -------------------------------------------------------------------------------------------------------------
        // --- Changes

        /// <summary>
        /// Adds a turn for the unit, with its own initiative or the given one, and returns it.
        /// </summary>
        public TurnEntityControllable Add(INodeControllable nodeControllable, int? overrideInitiative = null)
        {
            if (nodeControllable == null)
            {
                return null;
            }

            int initiative = overrideInitiative.HasValue ? overrideInitiative.Value : GetInitiative(nodeControllable);
            TurnEntityControllable turnEntity = new TurnEntityControllable(nodeControllable, initiative);
            Add(turnEntity);
            return turnEntity;
        }

        /// <summary>
        /// Places the entry by initiative among the entries still to be played: before the first
        /// of them with a lower initiative, after those with the same one, and always before the
        /// end-of-turn entry. An entry already listed is not added twice.
        /// </summary>
        public void Add(ITurnEntity turnEntity)
        {
            if (turnEntity == null || turnEntity is TurnEntityEnd || Contains(turnEntity))
            {
                return;
            }

            List<ITurnEntity> list = GetList();
            int endIndex = list.IndexOf(EnsureEndEntry());
            int initiative = turnEntity.GetInitiative();
            int index = Mathf.Max(0, position + 1);
            while (index < endIndex && list[index].GetInitiative(int.MinValue) >= initiative)
            {
                index++;
            }

            Insert(Mathf.Min(index, endIndex), turnEntity);
        }

        /// <summary>
        /// Places the entry just before another one; placed by initiative when that one is not
        /// listed.
        /// </summary>
        public void AddBefore(ITurnEntity turnEntity, ITurnEntity before)
        {
            if (turnEntity == null || turnEntity is TurnEntityEnd || Contains(turnEntity))
            {
                return;
            }

            int index = IndexOf(before);
            if (index < 0)
            {
                Add(turnEntity);
                return;
            }

            Insert(index, turnEntity);
        }

        /// <summary>
        /// Takes the entry out of the turn order. When it is the current one it stays current
        /// until Next, which then plays the entry that followed it. The end-of-turn entry stays.
        /// </summary>
        public bool Remove(ITurnEntity turnEntity)
        {
            if (turnEntity == null || turnEntity is TurnEntityEnd)
            {
                return false;
            }

            List<ITurnEntity> list = GetList();
            int index = list.IndexOf(turnEntity);
            if (index < 0)
            {
                return false;
            }

            list.RemoveAt(index);
            if (index <= position)
            {
                position--;
            }

            return true;
        }

        /// <summary>
        /// Takes every turn of the unit, and every timed buff shown for it, out of the turn order.
        /// </summary>
        public void Remove(INodeControllable nodeControllable)
        {
            if (nodeControllable == null)
            {
                return;
            }

            foreach (ITurnEntity turnEntity in GetTurnEntities())
            {
                TurnEntityControllable turnEntityControllable = turnEntity as TurnEntityControllable;
                if (turnEntityControllable != null && turnEntityControllable.NodeControllable == nodeControllable)
                {
                    Remove(turnEntity);
                    continue;
                }

                TurnEntityTimelineBuff turnEntityTimelineBuff = turnEntity as TurnEntityTimelineBuff;
                INodeBuffable nodeBuffable = nodeControllable as INodeBuffable;
                if (turnEntityTimelineBuff != null && nodeBuffable != null && turnEntityTimelineBuff.NodeBuffable == nodeBuffable)
                {
                    Remove(turnEntity);
                }
            }
        }

        /// <summary>
        /// Pushes a unit's turn back to the end of the full turn, just before the end-of-turn
        /// entry, and marks it delayed. When it is the current entry it stays current until Next,
        /// which then plays the entry that followed it.
        /// </summary>
        public void Delay(ITurnEntity turnEntity)
        {
            TurnEntityControllable turnEntityControllable = turnEntity as TurnEntityControllable;
            if (turnEntityControllable == null || !Contains(turnEntity))
            {
                return;
            }

            Remove(turnEntity);
            List<ITurnEntity> list = GetList();
            Insert(list.IndexOf(EnsureEndEntry()), turnEntity);
            turnEntityControllable.SetDelayed(true);
        }

        /// <summary>
        /// Makes the entry current (null for none). A saved entry not yet matched with its listed
        /// copy stays current and is matched by Load, once the units it refers to exist.
        /// </summary>
        public void SetTurnEntity(ITurnEntity turnEntity)
        {
            currentTurnEntity = turnEntity;
            position = -1;
            int index = FindIndex(turnEntity);
            if (index >= 0)
            {
                currentTurnEntity = GetList()[index];
                position = index;
            }
        }

        /// <summary>
        /// Replaces the turn order, e.g. with the saved one; an end-of-turn entry is added at the
        /// end when it has none. No entry is current afterwards.
        /// </summary>
        public void SetTurnEntities(List<ITurnEntity> entities)
        {
            turnEntities = new List<ITurnEntity>();
            if (entities != null)
            {
                foreach (ITurnEntity turnEntity in entities)
                {
                    if (turnEntity != null && !turnEntities.Contains(turnEntity))
                    {
                        turnEntities.Add(turnEntity);
                    }
                }
            }

            currentTurnEntity = null;
            position = -1;
            EnsureEndEntry();
        }

        /// <summary>
        /// Moves to the following entry, makes it current and returns it; null when there is none
        /// left (the end-of-turn entry is the last one played).
        /// </summary>
        public ITurnEntity Next()
        {
            List<ITurnEntity> list = GetList();
            position = Mathf.Max(-1, position) + 1;
            if (position >= list.Count)
            {
                position = list.Count;
                currentTurnEntity = null;
                return null;
            }

            currentTurnEntity = list[position];
            return currentTurnEntity;
        }

        /// <summary>
        /// Starts the next full turn: the turn number goes up, delayed turns lose their mark, unit
        /// turns take their unit's current initiative, every entry is ordered again by initiative
        /// (equal ones keep their order) before the end-of-turn entry, and an autosave is asked.
        /// The first entry becomes current and is returned.
        /// </summary>
        public ITurnEntity NewTurn()
        {
            nbTurn++;
            needAutosave = true;

            List<ITurnEntity> list = GetList();
            TurnEntityEnd end = EnsureEndEntry();
            List<ITurnEntity> entries = new List<ITurnEntity>();
            foreach (ITurnEntity turnEntity in list)
            {
                if (turnEntity == null || turnEntity is TurnEntityEnd)
                {
                    continue;
                }

                TurnEntityControllable turnEntityControllable = turnEntity as TurnEntityControllable;
                if (turnEntityControllable != null)
                {
                    turnEntityControllable.SetDelayed(false);
                    // Only plain unit turns follow the unit's initiative; special turns keep the
                    // initiative they were given.
                    if (turnEntityControllable.GetType() == typeof(TurnEntityControllable) && turnEntityControllable.NodeControllable != null)
                    {
                        turnEntityControllable.SetInitiative(GetInitiative(turnEntityControllable.NodeControllable));
                    }
                }

                entries.Add(turnEntity);
            }

            // Stable sort: highest initiative first, list order between equal ones.
            List<KeyValuePair<int, ITurnEntity>> keyed = new List<KeyValuePair<int, ITurnEntity>>();
            for (int i = 0; i < entries.Count; i++)
            {
                keyed.Add(new KeyValuePair<int, ITurnEntity>(i, entries[i]));
            }

            keyed.Sort((a, b) =>
            {
                int compare = b.Value.GetInitiative().CompareTo(a.Value.GetInitiative());
                return compare != 0 ? compare : a.Key.CompareTo(b.Key);
            });

            turnEntities = new List<ITurnEntity>();
            foreach (KeyValuePair<int, ITurnEntity> pair in keyed)
            {
                turnEntities.Add(pair.Value);
            }

            turnEntities.Add(end);

            currentTurnEntity = null;
            position = -1;
            return Next();
        }

        /// <summary>
        /// Once every unit of a loaded battle exists: unit turns and timed buffs find their unit
        /// (and buff) again, entries whose unit or buff is gone are dropped, and the saved current
        /// entry is matched with its listed copy.
        /// </summary>
        public void Load()
        {
            ITurnEntity savedCurrent = currentTurnEntity;
            foreach (ITurnEntity turnEntity in GetTurnEntities())
            {
                bool found = true;
                if (turnEntity is TurnEntityControllable)
                {
                    found = ((TurnEntityControllable)turnEntity).Load();
                }
                else if (turnEntity is TurnEntityTimelineBuff)
                {
                    found = ((TurnEntityTimelineBuff)turnEntity).Load();
                }

                if (!found && turnEntity != savedCurrent)
                {
                    Remove(turnEntity);
                }
            }

            EnsureEndEntry();
            if (savedCurrent != null)
            {
                SetTurnEntity(savedCurrent);
            }
        }

        /// <summary>
        /// Empties the turn order and the turn number, for a new battle.
        /// </summary>
        public void Clear()
        {
            nbTurn = 0;
            needAutosave = false;
            turnEntities = new List<ITurnEntity>();
            currentTurnEntity = null;
            position = -1;
            EnsureEndEntry();
        }

        // -------------------------------------------------------------------------------------------------------------
        // --- Internals

        private List<ITurnEntity> GetList()
        {
            if (turnEntities == null)
            {
                turnEntities = new List<ITurnEntity>();
            }

            return turnEntities;
        }

        private void Insert(int index, ITurnEntity turnEntity)
        {
            List<ITurnEntity> list = GetList();
            index = Mathf.Clamp(index, 0, list.Count);
            list.Insert(index, turnEntity);
            if (index <= position)
            {
                position++;
            }
        }

        /// <summary>
        /// The end-of-turn entry, kept last: added when missing, extra ones dropped.
        /// </summary>
        private TurnEntityEnd EnsureEndEntry()
        {
            List<ITurnEntity> list = GetList();
            TurnEntityEnd end = null;
            for (int i = list.Count - 1; i >= 0; i--)
            {
                TurnEntityEnd candidate = list[i] as TurnEntityEnd;
                if (candidate == null)
                {
                    continue;
                }

                if (end == null && i == list.Count - 1)
                {
                    end = candidate;
                    continue;
                }

                if (end == null)
                {
                    end = candidate;
                }

                list.RemoveAt(i);
                if (i < position)
                {
                    position--;
                }
            }

            if (end == null)
            {
                end = new TurnEntityEnd();
            }

            if (list.Count == 0 || list[list.Count - 1] != end)
            {
                list.Add(end);
            }

            return end;
        }

        /// <summary>
        /// Index of the entry, or of a listed entry saved as the same one (same kind, and same unit
        /// and initiative or same buff) when a load gave two copies; -1 when none matches.
        /// </summary>
        private int FindIndex(ITurnEntity turnEntity)
        {
            if (turnEntity == null)
            {
                return -1;
            }

            List<ITurnEntity> list = GetList();
            int index = list.IndexOf(turnEntity);
            if (index >= 0)
            {
                return index;
            }

            for (int i = 0; i < list.Count; i++)
            {
                ITurnEntity candidate = list[i];
                if (candidate == null || candidate.GetType() != turnEntity.GetType())
                {
                    continue;
                }

                if (candidate is TurnEntityEnd)
                {
                    return i;
                }

                if (candidate is TurnEntityControllable && ((TurnEntityControllable)candidate).GetNodeGuid() == ((TurnEntityControllable)turnEntity).GetNodeGuid() && candidate.GetInitiative() == turnEntity.GetInitiative())
                {
                    return i;
                }

                if (candidate is TurnEntityTimelineBuff && ((TurnEntityTimelineBuff)candidate).Buff != null && ((TurnEntityTimelineBuff)candidate).Buff == ((TurnEntityTimelineBuff)turnEntity).Buff)
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
