using System.Collections.Generic;
using BJSYGameCore;
using Game.Animations;
using TouhouCardEngine;
using UI;
using UnityEngine;

namespace Game.BattleTable
{
    /// <summary>
    /// Drives the battle table: ticks the board each frame, plays the queued table animations group after group,
    /// keeps the servants and hand items they move, and plays the effects on the table until they finish. The light
    /// and shake controllers above the board take the factors below it.
    /// </summary>
    [RequireComponent(typeof(TableLightController), typeof(TableShakeController))]
    public class BattleTableManager : MonoBehaviour, IVFXTable
    {
        [SerializeField]
        private BattleTable _table;
        /// <summary>How a card moves between hand and field; the move lasts until the curve's last key.</summary>
        [SerializeField]
        private AnimationCurve _moveCurve = AnimationCurve.Linear(0, 0, 0.5f, 1);

        private readonly List<AnimationGroup> _groups = new List<AnimationGroup>();
        private readonly Dictionary<int, CardDescriptor> _cards = new Dictionary<int, CardDescriptor>();
        private readonly Dictionary<int, TableCard> _servants = new Dictionary<int, TableCard>();
        private readonly Dictionary<int, TableCard> _hands = new Dictionary<int, TableCard>();
        private readonly List<TableEffect> _effects = new List<TableEffect>();

        public BattleTable table => _table;
        public AnimationCurve moveCurve => _moveCurve;
        /// <summary>The player who sees the table: the piles it owns are on the self side.</summary>
        public Player player { get; set; }
        public bool isAnimating => _groups.Count > 0;

        private void Update()
        {
            float deltaTime = Time.deltaTime;
            _table.update(deltaTime);
            for (int i = 0; i < _groups.Count; i++)
            {
                if (_groups[i].update(this, deltaTime))
                {
                    _groups.RemoveAt(i--);
                    continue;
                }
                if (i + 1 >= _groups.Count || !_groups[i].continueNextGroup(_groups[i + 1]))
                    break;
            }
            foreach (var effect in _effects.ToArray())
            {
                effect.update(deltaTime);
            }
        }

        /// <summary>Queues the animations as one group, played after the groups before it.</summary>
        public void addAnimation(params TableAnimation[] animations)
        {
            foreach (var anim in animations)
            {
                anim.init(this);
            }
            _groups.Add(new AnimationGroup(animations));
        }

        public void addCard(CardDescriptor card)
        {
            _cards[card.id] = card;
        }

        public CardDescriptor getCardDescriptor(int id)
        {
            return _cards[id];
        }

        /// <summary>The table's player sees the faces of the cards it owns.</summary>
        public bool canSeeCard(int id)
        {
            return _cards[id].owner == player;
        }

        public bool tryGetServant(int id, out TableCard servant)
        {
            return _servants.TryGetValue(id, out servant);
        }

        public bool tryGetHand(int id, out TableCard handItem)
        {
            return _hands.TryGetValue(id, out handItem);
        }

        /// <summary>A new servant on a new anchor of the field that the pile is on.</summary>
        public TableCard addServant(CardDescriptor card, Pile pile, int index)
        {
            return addCard(_servants, card, pile.owner == player ? _table.SelfField : _table.EnemyField, index);
        }

        /// <summary>A new hand item on a new anchor of the hand that the pile is on.</summary>
        public TableCard addHand(CardDescriptor card, Pile pile, int position)
        {
            return addCard(_hands, card, pile.owner == player ? _table.SelfHandList : _table.EnemyHandList, position);
        }

        public void removeServant(int id)
        {
            removeCard(_servants, id);
        }

        public void removeHand(int id)
        {
            removeCard(_hands, id);
        }

        private TableCard addCard(Dictionary<int, TableCard> cards, CardDescriptor card, CardAnchorList list, int index)
        {
            var view = Instantiate(_table.CardTemplate, list.addAnchor(index)).GetComponent<TableCard>();
            view.gameObject.SetActive(true);
            cards[card.id] = view;
            return view;
        }

        /// <summary>The card goes with its anchor; a card not on the table is no error.</summary>
        private void removeCard(Dictionary<int, TableCard> cards, int id)
        {
            if (cards.Remove(id, out var view))
                Destroy(view.transform.parent.gameObject);
        }

        /// <summary>Destroys the anchors that dead cards left behind.</summary>
        public void clearDeadCardAnchors()
        {
            foreach (Transform anchor in _table.DeadCardAnchorsTransform)
            {
                Destroy(anchor.gameObject);
            }
        }

        public Vector3 WorldToTablePosition(Vector3 position)
        {
            return _table.WorldToTablePosition(position);
        }

        public Vector3 TableToWorldPosition(Vector3 position)
        {
            return _table.TableToWorldPosition(position);
        }

        /// <summary>
        /// Plays the define's effect from the source toward the destination, recoloured by the colour modifies (those
        /// of a buff skin), and removes it when it finishes; null when the define makes no effect.
        /// </summary>
        public TableEffect playEffect(AnimationDefine define, Transform source, Transform destination, IEnumerable<ColorModifyData> colorModifies)
        {
            var effect = define.createEffect(_table.EffectsParent);
            if (effect == null)
                return null;
            effect.init(this, define, new VisualEffectInfo { srcTransform = source, destTransform = destination });
            effect.modifyColors(colorModifies);
            effect.onFinished += finished =>
            {
                _effects.Remove(finished);
                Destroy(finished.gameObject);
            };
            _effects.Add(effect);
            return effect;
        }

        /// <summary>The sound of playing a card, through the sound manager; null when there is none.</summary>
        public SESource playCardSound()
        {
            return InstanceFinder.findInstance<SEManager>(this)?.playSE(_table.playCardSound);
        }
    }
}
