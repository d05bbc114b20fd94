/*
 * Checks the battle table scene built by BattleExample.Program.loadScene, advancing frames with
 * Runtime.runFrame, runFrames and runUntil and timing with Time.time. Card tests give players hand
 * and field piles and play hand-field animations through the manager; effect tests play defines
 * from the example, or from a BuiltinEffect on a hand-made prefab, and check colours, positions
 * and scale. The last tests check table light and shake factors and a fading sound. The
 * constructor loads a fresh scene for each test, since xUnit makes a new instance per test.
 */
using System.Linq;
using System.Reflection;
using Game.Animations;
using Game.BattleTable;
using TouhouCardEngine;
using UnityEngine;
using UnityStandIn;
using Xunit;

namespace Game.Tests
{
    /// <summary>The battle table as the example's scene loads it.</summary>
    public class BattleTableTests : TestWorld
    {
        readonly BattleTableManager manager;
        readonly Player self = new Player();

        public BattleTableTests()
        {
            manager = BattleExample.Program.loadScene();
        }

        (Pile hand, Pile field) piles(Player player)
        {
            // Hand holds 10 and field 7; both piles are added with no game.
            var hand = new Pile("Hand", 10);
            var field = new Pile("Field", 7);
            player.addPile(null, hand);
            player.addPile(null, field);
            return (hand, field);
        }

        [Fact]
        public void cardMovesFromHandToItsFieldAnchorThenBackIntoTheHand()
        {
            var (hand, field) = piles(self);
            // The manager's player is self, the card's owner, so the card goes to the self field
            // anchor.
            manager.player = self;
            var card = new CardDescriptor { id = 1, owner = self };
            manager.addCard(card);
            var table = manager.table;

            float start = Time.time;
            manager.addAnimation(new HandToFieldAnim(card, new Vector3(0, 0, -300), hand, field, 0, false));
            // After 15 frames the servant exists partway through the move: its z lies in the
            // checked range and it is still hidden.
            Runtime.runFrames(15);
            Assert.True(manager.tryGetServant(1, out var servant));
            Assert.InRange(servant.transform.position.z, -2.9f, -1.1f);
            Assert.False(servant.visible);
            Assert.True(Runtime.runUntil(() => !manager.isAnimating));
            // The move lasts at least until the last key of moveCurve, then ends on the self field
            // anchor with the servant shown.
            Assert.True(Time.time - start >= manager.moveCurve.keys.Last().time);
            Assert.Equal(table.SelfField.transform.position, servant.transform.position);
            Assert.True(servant.visible);

            // play runs the field-to-hand move to its end, as the checks right after it show.
            BattleExample.Program.play(manager, new FieldToHandAnim(1, field, hand, 0));
            Assert.False(manager.tryGetServant(1, out _));
            // servant == null uses Unity's overloaded equality, which is true for a destroyed
            // object though the reference remains.
            Assert.True(servant == null);
            Assert.True(manager.tryGetHand(1, out var handItem));
            Assert.Equal(table.SelfHandList.transform.position, handItem.transform.position);
            Assert.True(handItem.visible);
        }

        [Fact]
        public void enemyCardWithoutServantGoesFromTheOriginIntoTheEnemyHandFaceDown()
        {
            // The card belongs to an enemy and no servant was made for it.
            var enemy = new Player();
            var (hand, field) = piles(enemy);
            manager.player = self;
            manager.addCard(new CardDescriptor { id = 2, owner = enemy });
            // The enemy hand anchor is moved off the origin so the start and end positions differ.
            manager.table.EnemyHandList.transform.position = new Vector3(0, 0, 3);

            manager.addAnimation(new FieldToHandAnim(2, field, hand, 0));
            Runtime.runFrame();
            Assert.True(manager.tryGetHand(2, out var handItem));
            // With no servant to start from, the hand item begins at the origin and ends at the
            // enemy hand anchor, not shown.
            Assert.Equal(Vector3.zero, handItem.transform.position);
            Assert.True(Runtime.runUntil(() => !manager.isAnimating));
            Assert.Equal(new Vector3(0, 0, 3), handItem.transform.position);
            Assert.False(handItem.visible);
        }

        [Fact]
        public void effectIsRecolouredForItsDefinePlaysItsDurationAndGoesWhenFinished()
        {
            var define = BattleExample.Program.sparkDefine();
            var red = new Color(1, 0, 0);
            // The first modify matches this define at target 0; the second names another define,
            // and the red checks show it is ignored.
            var modifies = new[]
            {
                new ColorModifyData { animationRef = define.getDefineRef(), targetIndex = 0, color = red },
                new ColorModifyData { animationRef = new DefineReference(5, 5), targetIndex = 0, color = new Color(0, 0, 1) },
            };
            var effect = manager.playEffect(define, manager.table.SelfField.transform, null, modifies);
            int finished = 0;
            // Counts onFinished calls, checked below to be exactly one.
            effect.onFinished += e => finished++;

            float start = Time.time;
            Runtime.runFrame();
            Assert.Equal(EffectState.Started, effect.state);
            // Both the light and the particles' start colour belong to target group 0 and turn
            // red.
            Assert.Equal(red, effect.transform.Find("Root/Glow").GetComponent<Light>().color);
            Assert.Equal(red, effect.transform.Find("Root/Sparks").GetComponent<ParticleSystem>().main.startColor.color);
            Assert.True(Runtime.runUntil(() => finished > 0));
            // The effect finishes no earlier than the define's duration.
            Assert.True(Time.time - start >= define.duration);
            Assert.Equal(EffectState.Finished, effect.state);
            Runtime.runFrames(2);
            Assert.Equal(1, finished);
            // Two more frames: still one finish event, and the effect object is destroyed, so ==
            // null holds.
            Assert.True(effect == null);
        }

        [Fact]
        public void projectileMadeFromItsDefineFliesFromSourceToTarget()
        {
            var source = manager.table.SelfField.transform;
            var target = manager.table.EnemyField.transform;
            var effect = manager.playEffect(BattleExample.Program.boltDefine(), source, target, null);

            // On the first frame the projectile is at the source; once its time passes 1.1 it is
            // at the target.
            Runtime.runFrame();
            Assert.Equal(source.position, effect.transform.position);
            Assert.True(Runtime.runUntil(() => effect.time > 1.1f));
            Assert.Equal(target.position, effect.transform.position);
        }

        [Fact]
        public void recolouringOneEndOfATwoColourGradientKeepsTheOther()
        {
            var define = (UnityAnimationDefine)BattleExample.Program.sparkDefine();
            var blue = new Color(0, 0, 1);
            // The prefab's particles get a two-colour start gradient from white to blue.
            define.prefab.transform.Find("Root/Sparks").GetComponent<ParticleSystem>().main.startColor =
                new ParticleSystem.MinMaxGradient { mode = ParticleSystemGradientMode.TwoColors, colorMin = Color.white, colorMax = blue };
            var red = new ColorModifyData { animationRef = define.getDefineRef(), targetIndex = 0, color = new Color(1, 0, 0) };

            var effect = manager.playEffect(define, manager.table.SelfField.transform, null, new[] { red });
            var startColor = effect.transform.Find("Root/Sparks").GetComponent<ParticleSystem>().main.startColor;
            // Checked without running a frame: only colorMin takes red, while colorMax stays blue.
            Assert.Equal(red.color, startColor.colorMin);
            Assert.Equal(blue, startColor.colorMax);
        }

        [Fact]
        public void meshesWithoutColourComponentsAreOfferedWhiteAndTakeTheirGroupsColours()
        {
            // A prefab Blade/Root/Edge whose Edge has only a MeshRenderer, with AreaEffect and
            // BuiltinEffect on the top object.
            var prefab = new GameObject("Blade");
            prefab.SetActive(false);
            var root = new GameObject("Root");
            root.transform.SetParent(prefab.transform);
            var edge = new GameObject("Edge");
            edge.transform.SetParent(root.transform);
            edge.AddComponent<MeshRenderer>();
            prefab.AddComponent<AreaEffect>();
            var builtin = prefab.AddComponent<BuiltinEffect>();
            builtin.duration = 1;

            var offered = builtin.getPossibleColorTargets();
            // One group is offered: white, targeting the mesh at Root/Edge.
            Assert.Equal(Color.white, Assert.Single(offered).color);
            Assert.Equal(ColorTarget.FromMesh("Root/Edge"), Assert.Single(offered[0].targets));
            // A second group targets the same mesh's animator with 1; group 0 is recoloured red
            // and group 1 blue.
            builtin.colorTargets = offered.Append(new ColorTargetGroup
                { color = Color.white, targets = new[] { ColorTarget.FromMeshAnimator("Root/Edge", 1) } }).ToArray();
            var define = builtin.toAnimationDefine();
            var red = new Color(1, 0, 0);
            var blue = new Color(0, 0, 1);
            var modifies = new[]
            {
                new ColorModifyData { animationRef = define.getDefineRef(), targetIndex = 0, color = red },
                new ColorModifyData { animationRef = define.getDefineRef(), targetIndex = 1, color = blue },
            };

            var effect = manager.playEffect(define, manager.table.SelfField.transform, null, modifies);
            Runtime.runFrame();
            Assert.Equal(EffectState.Started, effect.state);
            var mesh = effect.transform.Find("Root/Edge");
            // The played copy's mesh has a red MeshRendererController and a MeshRendererAnimator
            // whose gradient keys are white then blue, so only key 1 took group 1's colour.
            Assert.Equal(red, mesh.GetComponent<MeshRendererController>().color);
            var keys = mesh.GetComponent<MeshRendererAnimator>().gradient.colorKeys;
            Assert.Equal(new[] { Color.white, blue }, keys.Select(k => k.color));
        }

        [Fact]
        public void vectorEffectScaledByDistanceStretchesToTheLengthBetweenItsEnds()
        {
            var prefab = new GameObject("Beam");
            prefab.SetActive(false);
            var vector = prefab.AddComponent<VectorEffect>();
            // _scaleByDistance is private, so it is set by reflection.
            typeof(VectorEffect).GetField("_scaleByDistance", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(vector, true);
            var builtin = prefab.AddComponent<BuiltinEffect>();
            builtin.duration = 1;
            var source = manager.table.SelfField.transform;
            var target = new GameObject("Target").transform;
            // The target is 2 units along x from the source; after one frame the local scale is
            // (1, 2, 1), its y stretched to that distance of 2.
            target.position = source.position + new Vector3(2, 0, 0);

            var effect = manager.playEffect(builtin.toAnimationDefine(), source, target, null);
            Runtime.runFrame();
            Assert.Equal(new Vector3(1, 2, 1), effect.transform.localScale);
        }

        [Fact]
        public void lightFactorParentedUnderTheTableAfterCreationDimsTheLight()
        {
            var light = manager.transform.Find("_light").GetComponent<Light>();
            var factor = new GameObject("Dim").AddComponent<TableLightFactor>();
            factor.targetIntensity = 0.4f;
            // The factor is parented under the table only after it was created; one frame later
            // the light's intensity is 0.4.
            factor.transform.SetParent(manager.table.transform);

            Runtime.runFrame();
            Assert.Equal(0.4f, light.intensity);
        }

        [Fact]
        public void lightAndShakeFactorsMoveTheTableAndSettleWhenReleased()
        {
            var table = manager.table;
            var light = manager.transform.Find("_light").GetComponent<Light>();
            var camera = table.Camera.transform;
            table.MulliganLightFactor.targetIntensity = 0.3f;
            table.MulliganLightFactor.gameObject.SetActive(true);
            var shake = new GameObject("Shake");
            shake.transform.SetParent(table.transform);
            // The mulligan light factor aims at 0.3, and a shake factor of 0.5 is added under the
            // table.
            shake.AddComponent<TableShakeFactor>().shakeValue = 0.5f;

            Runtime.runFrame();
            Assert.Equal(0.3f, light.intensity);
            // After one frame the light is at 0.3 and the camera is offset by more than zero and
            // at most 0.5.
            Assert.InRange(camera.localPosition.magnitude, 1e-6f, 0.5f);

            shake.GetComponent<TableShakeFactor>().shakeValue = 0;
            Runtime.runFrame();
            // With shake 0 the camera is back at its local origin a frame later.
            Assert.Equal(Vector3.zero, camera.localPosition);

            table.MulliganLightFactor.gameObject.SetActive(false);
            Object.Destroy(shake);
            // With the light factor inactive and the shake object destroyed, two frames later the
            // light is back at 1 and the camera still at zero.
            Runtime.runFrames(2);
            Assert.Equal(1f, light.intensity);
            Assert.Equal(Vector3.zero, camera.localPosition);
        }

        [Fact]
        public void soundPlaysOnASourceOfItsOwnThatGoesWhenItHasFadedOut()
        {
            var se = new GameObject("SEManager").AddComponent<SEManager>();
            // A one-second mono clip, 44100 samples at 44100 Hz; after 6 frames it is still
            // playing.
            var source = se.playSE(AudioClip.Create("hit", 44100, 1, 44100, false));
            Runtime.runFrames(6);
            Assert.True(source.GetComponent<AudioSource>().isPlaying);

            source.fadeOut(0.25f);
            Runtime.runFrames(8);
            // Eight frames into a 0.25-second fade the volume is partway down; within 20 more
            // frames the source's object is gone.
            Assert.InRange(source.GetComponent<AudioSource>().volume, 0.1f, 0.9f);
            Assert.True(Runtime.runUntil(() => source == null, 20));
        }
    }
}
