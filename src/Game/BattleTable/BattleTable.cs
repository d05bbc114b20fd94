/*
 * Holds the inspector-set references to each part of a two-sided battle table and exposes them as
 * read-only properties. These parts include the self and enemy decks, graves, hands, fields,
 * masters, gems, skills and items, plus display anchors, dialogs, lighting and sound. One scale
 * factor converts positions, scales and distances between world and table units. update ticks the
 * fields, hands and masters each frame, and presses and releases on the background are passed on
 * as onClickNoWhere.
 */
using System;
using BJSYGameCore.UI;
using UI;
using UI.Assets;
using UI.Component;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.BattleTable
{
    public class BattleTable : MonoBehaviour
    {
        [SerializeField]
        private Camera _camera;
        [SerializeField]
        private TableBackground _tableBackground;

        [SerializeField]
        private GameObject _cardTemplate;
        [SerializeField]
        private GameObject _selectionTargetTemplate;

        [SerializeField]
        private Master _selfMaster;
        [SerializeField]
        private Master _enemyMaster;

        [SerializeField]
        private Gem _selfGem;
        [SerializeField]
        private Gem _enemyGem;

        /// <summary>
        /// Table units per world unit. With 100, the world position (0.5, 0, 2) becomes (50, 0,
        /// 200), and a table distance of 250 becomes 2.5 world units.
        /// </summary>
        [SerializeField]
        private float _worldToTableScale = 100;

        [SerializeField]
        private Deck _selfDeck;
        [SerializeField]
        private Deck _enemyDeck;

        [SerializeField]
        private Deck _selfGrave;
        [SerializeField]
        private Deck _enemyGrave;

        [SerializeField]
        private HandList _selfHandList;
        [SerializeField]
        private HandList _enemyHandList;

        [SerializeField]
        private Field _selfField;
        [SerializeField]
        private Field _enemyField;

        [SerializeField]
        private Skill _selfSkill;
        [SerializeField]
        private Skill _enemySkill;

        [SerializeField]
        private Item _selfItem;
        [SerializeField]
        private Item _enemyItem;

        [SerializeField]
        private TurnEndButton _turnEndButton;

        [SerializeField]
        private Transform _invokeDisplayParent;
        [SerializeField]
        private Transform _spellDisplayTransform;
        [SerializeField]
        private Transform _leftDisplayTransform;
        [SerializeField]
        private Transform _centerDisplayTransform;
        [SerializeField]
        private Transform _rightDisplayTransform;
        [SerializeField]
        private Transform _displayerCardsParent;

        [SerializeField]
        private Transform _deadCardAnchorsTransform;

        [SerializeField]
        private Transform _effectsParent;

        [SerializeField]
        private Fatigue _fatigue;

        [SerializeField]
        private DiscoverDialog _discover;

        [SerializeField]
        private AttackArrow _attackArrow;

        [SerializeField]
        private TableLightFactor _mulliganLightFactor;

        [SerializeField]
        private Transform _allFieldAreaTransform;
        [SerializeField]
        private Transform _selfFieldAreaTransform;
        [SerializeField]
        private Transform _enemyFieldAreaTransform;

        [SerializeField]
        private AudioClip _playCardSound;

        /// <summary>
        /// Raised with this table and the pointer data for both the background's press and its
        /// release, so one click can reach a subscriber twice.
        /// </summary>
        public event Action<BattleTable, PointerEventData> onClickNoWhere;

        /// <summary>
        /// Advances the fields first, then the hands, then the masters, with self before enemy in
        /// each pair and the same deltaTime for all. Nothing here ticks on its own, so a caller
        /// must call this each frame.
        /// </summary>
        public void update(float deltaTime)
        {
            _selfField.updateField(deltaTime);
            _enemyField.updateField(deltaTime);

            _selfHandList.updateHand(deltaTime);
            _enemyHandList.updateHand(deltaTime);

            _selfMaster.updateMaster(deltaTime);
            _enemyMaster.updateMaster(deltaTime);
        }

        /// <summary>
        /// The world-to-table methods multiply by the scale and the table-to-world methods divide
        /// by it. For any nonzero scale the two directions undo each other.
        /// </summary>
        public Vector3 WorldToTablePosition(Vector3 worldPos)
        {
            return worldPos * _worldToTableScale;
        }
        public Vector3 WorldToTableScale(Vector3 worldScale)
        {
            return worldScale * _worldToTableScale;
        }
        public float WorldToTableDistance(float worldDis)
        {
            return worldDis * _worldToTableScale;
        }

        public Vector3 TableToWorldPosition(Vector3 tablePos)
        {
            return tablePos / _worldToTableScale;
        }
        public Vector3 TableToWorldScale(Vector3 tableScale)
        {
            return tableScale / _worldToTableScale;
        }
        public float TableToWorldDistance(float tableDis)
        {
            return tableDis / _worldToTableScale;
        }

        /// <summary>
        /// Subscribes in Awake, so _tableBackground must already be assigned in the inspector. This
        /// class never unsubscribes.
        /// </summary>
        private void Awake()
        {
            _tableBackground.onPointerDown += OnClickNoWhere;
            _tableBackground.onPointerUp += OnClickNoWhere;
        }

        private void OnClickNoWhere(PointerEventData eventData)
        {
            onClickNoWhere?.Invoke(this, eventData);
        }

        /// <summary>
        /// The properties below return the inspector-assigned references. This class never
        /// reassigns the private fields behind them.
        /// </summary>
        public Camera Camera => _camera;

        public GameObject CardTemplate => _cardTemplate;
        public GameObject SelectionTargetTemplate => _selectionTargetTemplate;

        public Master SelfMaster => _selfMaster;
        public Master EnemyMaster => _enemyMaster;

        public Gem SelfGem => _selfGem;
        public Gem EnemyGem => _enemyGem;

        public Deck SelfDeck => _selfDeck;
        public Deck EnemyDeck => _enemyDeck;

        public Deck SelfGrave => _selfGrave;
        public Deck EnemyGrave => _enemyGrave;

        public HandList SelfHandList => _selfHandList;
        public HandList EnemyHandList => _enemyHandList;

        public Field SelfField => _selfField;
        public Field EnemyField => _enemyField;

        public Skill SelfSkill => _selfSkill;
        public Skill EnemySkill => _enemySkill;

        public Item SelfItem => _selfItem;
        public Item EnemyItem => _enemyItem;

        public TurnEndButton TurnEndButton => _turnEndButton;

        public Transform InvokeDisplayParent => _invokeDisplayParent;
        public Transform SpellDisplayTransform => _spellDisplayTransform;
        public Transform LeftDisplayTransform => _leftDisplayTransform;
        public Transform CenterDisplayTransform => _centerDisplayTransform;
        public Transform RightDisplayTransform => _rightDisplayTransform;
        public Transform DisplayerCardsParent => _displayerCardsParent;

        public Transform DeadCardAnchorsTransform => _deadCardAnchorsTransform;

        public Transform EffectsParent => _effectsParent;

        public Fatigue Fatigue => _fatigue;

        public DiscoverDialog Discover => _discover;

        public AttackArrow AttackArrow => _attackArrow;

        public TableLightFactor MulliganLightFactor => _mulliganLightFactor;

        public Transform AllFieldAreaTransform => _allFieldAreaTransform;
        public Transform SelfFieldAreaTransform => _selfFieldAreaTransform;
        public Transform EnemyFieldAreaTransform => _enemyFieldAreaTransform;

        public AudioClip playCardSound => _playCardSound;
    }
}
