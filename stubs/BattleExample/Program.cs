// The battle scene's part, as a short example of driving the battle table: loads a scene whose root is the table's
// manager with its board, plays through the table's jobs and prints each step's result.
using System;
using System.Reflection;
using Game;
using Game.Animations;
using Game.BattleTable;
using TouhouCardEngine;
using UI;
using UnityEngine;
using UnityStandIn;

namespace BattleExample
{
    public static class Program
    {
        public const string BATTLE_SCENE = "Battle";

        /// <summary>
        /// Loads the battle scene with what its scene file would hold beyond the filling: one camera for the board
        /// and the shake, own objects for the dead card anchors, the effects and the arrow's parts, a card prefab, the arrow's sizes, the mulligan light kept off, the board's rows laid out
        /// (table units are hundredths of world units) and the length of the play-card sound.
        /// </summary>
        public static BattleTableManager loadScene()
        {
            Runtime.install();
            Scenes.register(BATTLE_SCENE, typeof(BattleTableManager));
            Scenes.place(typeof(TableShakeController), "_camera", "_table/_camera");
            Scenes.place(typeof(BattleTableManager), "_table", "_table");
            foreach (var (owner, field) in new[] { (typeof(BattleTable), "_camera"), (typeof(BattleTable), "_deadCardAnchorsTransform"),
                (typeof(BattleTable), "_effectsParent"), (typeof(AttackArrow), "_arrowHeadTransform"), (typeof(AttackArrow), "_arrowLineTransform") })
                Scenes.place(owner, field, field);
            var manager = (BattleTableManager)Scenes.load(BATTLE_SCENE, true);
            var table = manager.table;
            table.CardTemplate.AddComponent<TableCard>();
            set(table.AttackArrow, "_arrowHeadHeight", 50f);
            set(table.AttackArrow, "_arrowLineLength", 100f);
            table.MulliganLightFactor.gameObject.SetActive(false);
            table.SelfField.transform.position = new Vector3(0, 0, -1);
            table.SelfHandList.transform.position = new Vector3(0, 0, -3);
            table.EnemyField.transform.position = new Vector3(0, 0, 1);
            table.playCardSound.length = 0.25f;
            return manager;
        }

        static void set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

        /// <summary>Queues the animation and runs frames until the table has played it; the seconds it took.</summary>
        public static float play(BattleTableManager manager, TableAnimation anim)
        {
            float start = Time.time;
            manager.addAnimation(anim);
            if (!Runtime.runUntil(() => !manager.isAnimating)) Console.WriteLine("  (still playing after 600 frames)");
            return Time.time - start;
        }

        public static void Main()
        {
            var manager = loadScene();
            var table = manager.table;
            var self = new Player();
            var hand = new Pile("Hand", 10);
            var field = new Pile("Field", 7);
            self.addPile(null, hand);
            self.addPile(null, field);
            manager.player = self;
            var card = new CardDescriptor { id = 1, owner = self };
            manager.addCard(card);

            Console.WriteLine($"wait 0.5 s: done after {play(manager, new WaitAnim(0.5f)):0.00} s");

            var animator = table.SelfMaster.gameObject.AddComponent<Animator>();
            animator.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = new[] { new AnimationClip { name = "Attack", length = 0.25f } } };
            Console.WriteLine($"master's 0.25 s clip \"Attack\": done after {play(manager, new AnimAnim(animator, "Attack", null)):0.00} s");

            var from = manager.WorldToTablePosition(table.SelfHandList.transform.position);
            float took = play(manager, new HandToFieldAnim(card, from, hand, field, 0, true));
            manager.tryGetServant(1, out var servant);
            Console.WriteLine($"hand {v(from)} to field: {took:0.00} s, servant at {v(servant.transform.position)}, its anchor at {v(servant.transform.parent.position)}, face up: {servant.visible}");
            took = play(manager, new FieldToHandAnim(1, field, hand, 0));
            manager.tryGetHand(1, out var handItem);
            Console.WriteLine($"field to hand: {took:0.00} s, servant left: {!manager.tryGetServant(1, out _)}, hand item at {v(handItem.transform.position)}, its anchor at {v(handItem.transform.parent.position)}, face up: {handItem.visible}");

            new GameObject("DeadCardAnchor").transform.SetParent(table.DeadCardAnchorsTransform);
            int before = table.DeadCardAnchorsTransform.childCount;
            play(manager, new ClearDeadAnchorAnimation());
            Console.WriteLine($"clear dead anchors: {before} before, {table.DeadCardAnchorsTransform.childCount} after");

            var arrow = table.AttackArrow;
            arrow.setActive(true);
            arrow.connect(manager, new Vector3(0, 0, -100), new Vector3(100, 20, 100));
            var line = arrow.transform.Find("_arrowLineTransform");
            var head = arrow.transform.Find("_arrowHeadTransform");
            Console.WriteLine($"attack arrow (0, 0, -100) to (100, 20, 100): line at {v(line.position)} turned {v(line.localEulerAngles)} scaled {v(line.localScale)}, head at {v(head.position)}");
            arrow.setActive(false);

            var light = manager.transform.Find("_light").GetComponent<Light>();
            var camera = table.Camera.transform;
            table.MulliganLightFactor.targetIntensity = 0.3f;
            table.MulliganLightFactor.gameObject.SetActive(true);
            var shakeObject = new GameObject("Shake");
            shakeObject.transform.SetParent(table.transform);
            shakeObject.AddComponent<TableShakeFactor>().shakeValue = 0.5f;
            Runtime.runFrame();
            Console.WriteLine($"mulligan light 0.3 and shake 0.5: light {light.intensity:0.00}, camera off by {camera.localPosition.magnitude:0.00}");
            table.MulliganLightFactor.gameObject.SetActive(false);
            UnityEngine.Object.Destroy(shakeObject);
            Runtime.runFrame();
            Runtime.runFrame();
            Console.WriteLine($"released: light {light.intensity:0.00}, camera at {v(camera.localPosition)}");

            var define = sparkDefine();
            var skin = new BuffSkin { persistentAnimRef = new PersistentAnimationRef(define.getDefineRef()) };
            skin.persistentAnimRef.addColorModify(new ColorModifyData { animationRef = define.getDefineRef(), targetIndex = 0, color = new Color(1, 0.2f, 0.2f) });
            var effect = manager.playEffect(define, handItem.transform, null, skin.persistentAnimRef.getColorModifies());
            var glow = effect.transform.Find("Root/Glow").GetComponent<Light>();
            var sparks = effect.transform.Find("Root/Sparks").GetComponent<ParticleSystem>();
            bool raised = false;
            effect.onFinished += e => raised = true;
            Runtime.runFrame();
            Console.WriteLine($"effect \"{define.name}\" ({define.duration} s): {effect.state} at {v(effect.transform.position)}, glow {c(glow.color)}, sparks {c(sparks.main.startColor.color)}");
            float start = Time.time;
            Runtime.runUntil(() => raised);
            Runtime.runFrame();
            Console.WriteLine($"effect: {effect.state} after {Time.time - start:0.00} s more, onFinished raised: {raised}, removed: {effect == null}");

            var bolt = manager.playEffect(boltDefine(), table.SelfField.transform, table.EnemyField.transform, null);
            Runtime.runUntil(() => bolt.time > 0.51f);
            var half = bolt.transform.position;
            Runtime.runUntil(() => bolt.time > 1.01f);
            Console.WriteLine($"projectile {v(table.SelfField.transform.position)} to {v(table.EnemyField.transform.position)}: at 0.5 s {v(half)}, at 1 s {v(bolt.transform.position)} facing {v(bolt.transform.forward)}");

            new GameObject("SEManager").AddComponent<SEManager>();
            var sound = manager.playCardSound();
            Runtime.runFrame();
            Console.WriteLine($"play-card sound ({table.playCardSound.length} s): playing {sound.GetComponent<AudioSource>().isPlaying}");
            start = Time.time;
            Runtime.runUntil(() => sound == null);
            Console.WriteLine($"sound ended and its source removed after {Time.time - start:0.00} s more");
        }

        /// <summary>An effect prefab as the scene's assets would hold it: a light and sparks, both white, recoloured together.</summary>
        public static AnimationDefine sparkDefine()
        {
            var prefab = new GameObject("Spark");
            prefab.SetActive(false);
            var root = new GameObject("Root");
            root.transform.SetParent(prefab.transform);
            var glow = new GameObject("Glow");
            glow.transform.SetParent(root.transform);
            glow.AddComponent<Light>();
            var sparks = new GameObject("Sparks");
            sparks.transform.SetParent(root.transform);
            sparks.AddComponent<ParticleSystem>();
            prefab.AddComponent<AreaEffect>();
            var builtin = prefab.AddComponent<BuiltinEffect>();
            builtin.defineName = "Spark";
            builtin.duration = 0.3f;
            builtin.colorTargets = builtin.getPossibleColorTargets();
            return builtin.toAnimationDefine();
        }

        /// <summary>A projectile prefab: flies from its source to its target along its curves in 1 s, shown for 1.5 s.</summary>
        public static AnimationDefine boltDefine()
        {
            var prefab = new GameObject("Bolt");
            prefab.SetActive(false);
            new GameObject("Root").transform.SetParent(prefab.transform);
            prefab.AddComponent<ProjectileEffect>();
            var builtin = prefab.AddComponent<BuiltinEffect>();
            builtin.defineName = "Bolt";
            builtin.duration = 1.5f;
            return builtin.toAnimationDefine();
        }

        static string v(Vector3 p) => $"({p.x + 0f:0.##}, {p.y + 0f:0.##}, {p.z + 0f:0.##})";
        static string c(Color color) => $"({color.r:0.##}, {color.g:0.##}, {color.b:0.##})";
    }
}
