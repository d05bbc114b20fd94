/*
 * A component on an effect prefab. It turns its inspector settings into a UnityAnimationDefine and
 * proposes color groups by scanning child meshes, lights and particle systems. toAnimationDefine
 * copies timing and colorTargets, uses the sibling TableEffect as the prefab and picks the type
 * from that effect's class. getPossibleColorTargets collects every color slot with its current
 * color, keyed by a ColorTarget built from the child path. It then greedily clusters slots whose
 * RGB difference is within aberration. The particle helpers number gradient keys with the same
 * index scheme that TableEffect.modifyMinMaxGradient uses to write colors back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BJSYGameCore;
using UnityEngine;

namespace Game.Animations
{
    public class BuiltinEffect : MonoBehaviour
    {
        public string defineName;
        public float duration;
        public float blockTime;
        public bool isPersistent;

        public ColorTargetGroup[] colorTargets;

        public UnityAnimationDefine toAnimationDefine()
        {
            // Card pool id and id are left at 0. Because Equals compares only those two, every
            // define built here compares equal to every other one built here.
            UnityAnimationDefine define = new UnityAnimationDefine(0, 0, defineName);
            define.duration = this.duration;
            define.blockTime = this.blockTime;
            define.isPersistent = this.isPersistent;
            define.colorTargets = colorTargets;

            var effect = GetComponent<TableEffect>();
            define.prefab = effect;
            // If the TableEffect is none of these four classes, or is absent, type keeps its
            // default value.
            switch (effect)
            {
                case AreaEffect _: define.type = AnimationType.Area; break;
                case CardEffect _: define.type = AnimationType.Card; break;
                case VectorEffect _: define.type = AnimationType.Vector; break;
                case ProjectileEffect _: define.type = AnimationType.Projectile; break;
            }
            return define;
        }

        public ColorTargetGroup[] getPossibleColorTargets(float aberration = 0)
        {
            // The true argument includes inactive children, so hidden parts also get color slots.
            var meshes = GetComponentsInChildren<MeshRenderer>(true);
            var lights = GetComponentsInChildren<Light>(true);
            var particles = GetComponentsInChildren<ParticleSystem>(true);

            List<Tuple<ColorTarget, Color>> allTargets = new List<Tuple<ColorTarget, Color>>();

            foreach (var mesh in meshes)
            {
                var meshCtrl = mesh.GetComponent<BattleTable.MeshRendererController>();
                var meshAnim = mesh.GetComponent<BattleTable.MeshRendererAnimator>();
                // A mesh with a MeshRendererAnimator gives one slot per gradient color key,
                // numbered by key index. Any other mesh gives a single slot.
                if (meshAnim)
                {
                    for (int i = 0; i < meshAnim.gradient.colorKeys.Length; i++)
                    {
                        var gkey = meshAnim.gradient.colorKeys[i];
                        var target = ColorTarget.FromMeshAnimator(transform.getChildPath(mesh.transform), i);
                        allTargets.Add(new Tuple<ColorTarget, Color>(target, gkey.color));
                    }
                        
                }
                else
                {
                    // Meshes without a MeshRendererController are assumed white.
                    var color = meshCtrl ? meshCtrl.color : Color.white;
                    var target = ColorTarget.FromMesh(transform.getChildPath(mesh.transform));
                    allTargets.Add(new Tuple<ColorTarget, Color>(target, color));
                }
            }
            foreach (var light in lights)
            {
                var target = ColorTarget.FromLight(transform.getChildPath(light.transform));
                allTargets.Add(new Tuple<ColorTarget, Color>(target, light.color));
            }
            foreach (var particle in particles)
            {
                allTargets.AddRange(getParticleColorTargets(particle));
            }

            List<ColorTargetGroup> groups = new List<ColorTargetGroup>();
            List<Tuple<ColorTarget, Color>> groupingTargets = new List<Tuple<ColorTarget, Color>>(allTargets);
            // Each pass takes the slot with the most neighbours within aberration and makes a
            // group of it plus those neighbours. It then removes them and repeats until no slot is
            // left. For example, with aberration 0 and colors red, red, blue, the first group is
            // the two reds and the second is blue alone.
            while (groupingTargets.Count > 0)
            {
                Dictionary<int, List<int>> groupingMap = new Dictionary<int, List<int>>();
                for (int i = 0; i < groupingTargets.Count; i++)
                {
                    var ctarget = groupingTargets[i];
                    List<int> groupedIndices = new List<int>();
                    groupingMap.Add(i, groupedIndices);

                    for (int j = 0; j < groupingTargets.Count; j++){
                        if (i == j) continue;
                        var subTarget = groupingTargets[j];
                        var diff = ColorHelper.getColorDifferenceRGB(ctarget.Item2, subTarget.Item2);
                        // Neighbours are measured against the centre slot only, so grouping is not
                        // transitive between members.
                        if (diff <= aberration)
                        {
                            groupedIndices.Add(j);
                        }
                    }
                }

                // OrderByDescending is stable, so ties go to the lowest index. The map is never
                // empty here, because the loop runs only while slots remain.
                var mostGroupedPair =
                    groupingMap
                    .OrderByDescending(g => g.Value.Count)
                    .FirstOrDefault();

                var centerTarget = groupingTargets[mostGroupedPair.Key];
                var mostGroupedColor = centerTarget.Item2;

                // Group colors are forced opaque. TableEffect keeps each part's own alpha when
                // applying them.
                mostGroupedColor.a = 1;

                var mostColorTargetGroupedTargets =
                    mostGroupedPair.Value
                    .Select(i => groupingTargets[i].Item1)
                    .Prepend(centerTarget.Item1)
                    .ToArray();

                groups.Add(new ColorTargetGroup()
                {
                    color = mostGroupedColor,
                    targets = mostColorTargetGroupedTargets
                });

                // Removing the grouped slots by their ColorTarget means later passes compare only
                // the leftovers. Each pass costs time quadratic in the remaining count.
                groupingTargets.RemoveAll(pair => mostColorTargetGroupedTargets.Contains(pair.Item1));
            }

            return groups.ToArray();
        }

        public IEnumerable<Tuple<ColorTarget, Color>> getParticleColorTargets(ParticleSystem particle)
        {
            var main = particle.main;
            var colorOverLifetime = particle.colorOverLifetime;
            var colorbySpeed = particle.colorBySpeed;
            var trails = particle.trails;

            // The path is relative to this transform, and TableEffect.modifyColorTarget resolves
            // it with transform.Find.
            var path = transform.getChildPath(particle.transform);

            // Start color is always listed. The other modules are listed only when enabled.
            foreach (var color in GetMinMaxGradientColorTargets(path, ParticleColorTarget.StartColor, main.startColor))
            {
                yield return color;
            }
            if (colorOverLifetime.enabled)
            {
                foreach (var color in GetMinMaxGradientColorTargets(path, ParticleColorTarget.ColorOverLifetime, colorOverLifetime.color))
                {
                    yield return color;
                }
            }
            if (colorbySpeed.enabled)
            {
                foreach (var color in GetMinMaxGradientColorTargets(path, ParticleColorTarget.ColorBySpeed, colorbySpeed.color))
                {
                    yield return color;
                }
            }
            if (trails.enabled)
            {
                foreach (var color in GetMinMaxGradientColorTargets(path, ParticleColorTarget.TrailColorOverLifetime, trails.colorOverLifetime))
                {
                    yield return color;
                }
                foreach (var color in GetMinMaxGradientColorTargets(path, ParticleColorTarget.ColorOverTrail, trails.colorOverTrail))
                {
                    yield return color;
                }
            }
        }

        public IEnumerable<Tuple<ColorTarget, Color>> GetMinMaxGradientColorTargets(string path, ParticleColorTarget target, ParticleSystem.MinMaxGradient gradient)
        {
            // Indices: Color gives 0, and TwoColors gives 0 for min and 1 for max. Gradient and
            // RandomColor give the key index. TwoGradients numbers min keys first, then max keys
            // offset by the min count. For example, 3 min keys and 2 max keys give 0, 1, 2, 3, 4.
            switch (gradient.mode)
            {
                case ParticleSystemGradientMode.Color:
                    yield return new Tuple<ColorTarget, Color>(ColorTarget.FromParticle(path, target, 0), gradient.color);
                    break;
                case ParticleSystemGradientMode.TwoColors://2个点
                    yield return new Tuple<ColorTarget, Color>(ColorTarget.FromParticle(path, target, 0), gradient.colorMin);
                    yield return new Tuple<ColorTarget, Color>(ColorTarget.FromParticle(path, target, 1), gradient.colorMax);
                    break;
                case ParticleSystemGradientMode.Gradient:
                case ParticleSystemGradientMode.RandomColor:
                    for (int i = 0; i < gradient.gradient.colorKeys.Length; i++)
                    {
                        var pair = gradient.gradient.colorKeys[i];
                        yield return new Tuple<ColorTarget, Color>(ColorTarget.FromParticle(path, target, i), pair.color);
                    }
                    break;
                case ParticleSystemGradientMode.TwoGradients://多个点
                    for (int i = 0; i < gradient.gradientMin.colorKeys.Length; i++)
                    {
                        var pair = gradient.gradientMin.colorKeys[i];
                        yield return new Tuple<ColorTarget, Color>(ColorTarget.FromParticle(path, target, i), pair.color);
                    }
                    for (int i = 0; i < gradient.gradientMax.colorKeys.Length; i++)
                    {
                        var pair = gradient.gradientMax.colorKeys[i];
                        yield return new Tuple<ColorTarget, Color>
                            (ColorTarget.FromParticle(path, target, i + gradient.gradientMin.colorKeys.Length), pair.color);
                    }
                    break;
            }
        }
    }
}
