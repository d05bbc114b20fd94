/*
 * Base component for a visual effect on the battle table, ticked by an external call to update.
 * Unity's own Update drives it only when isTestMode is true. init copies table, transforms and
 * timing from the define. The first update activates the object, moves it to the source and enters
 * Started. Each later update advances the Animator, calls the subclass's updateAnim, advances time
 * and checks for finishing. Non-persistent effects finish once time passes duration. Persistent
 * ones turn Dormant while hidden or sourceless, and finish only after end() and the stopping of
 * every particle system.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Range = TouhouCardEngine.Range;
using SystemDebug = System.Diagnostics.Debug;

namespace Game.Animations
{
    public abstract class TableEffect : MonoBehaviour
    {
        /// <summary>
        /// The Animator is kept disabled and ticked by hand in update, so it advances only by the
        /// given deltaTime and freezes while paused.
        /// </summary>
        [SerializeField] protected Animator _animator;
        [SerializeField] private Transform _srcTransform;
        [SerializeField] private Transform _destTransform;

        [SerializeField] private bool _playSoundOnStart;

        private ParticleSystem[] _particleSystems;
        private BattleTable.TableSEPlayer _sePlayer;

        public Transform sourceTransform { get { return _srcTransform; } set { _srcTransform = value; } }
        public Transform destTransform { get { return _destTransform; } set { _destTransform = value; } }
        public GameObject rootObj
        {
            get
            {
                // Requires a child named "Root". transform.Find returns null otherwise, and
                // reading gameObject from it then throws.
                if (!_rootObj) _rootObj = transform.Find("Root").gameObject;
                return _rootObj;
            }
        }

        public IVFXTable table { get { return _table; } }
        public float time { get { return _time; } }
        public float duration { get { return _duration; } }
        public float blockTime { get { return _blockTime; } }

        public EffectState state { get { return _state; } }
        public AnimationDefine define { get { return _define; } }

        /// <summary>
        /// Raised at most once, because finish returns early once already Finished.
        /// </summary>
        public event Action<TableEffect> onFinished;

        protected AnimationDefine _define;
        protected float _time;
        protected float _duration;
        protected float _blockTime;
        protected bool _isPersistent;

        protected GameObject _rootObj;
        protected IVFXTable _table;

        protected EffectState _state;
        protected bool _visible = true;

        /// <summary>
        /// Cached on first use, so particle systems added later are missed. Without the true
        /// argument, inactive children are excluded.
        /// </summary>
        private ParticleSystem[] particleSystems
        {
            get
            {
                if (_particleSystems == null)
                {
                    _particleSystems = GetComponentsInChildren<ParticleSystem>();
                }
                return _particleSystems;
            }
        }

        private BattleTable.TableSEPlayer sePlayer
        {
            get
            {
                if (_sePlayer == null)
                {
                    _sePlayer = GetComponent<BattleTable.TableSEPlayer>();
                }
                return _sePlayer;
            }
        }

        protected abstract void updateAnim(float deltaTime);

        /// <summary>
        /// The destination may be null; subclasses then fall back to the source position.
        /// </summary>
        public virtual void init(IVFXTable table, AnimationDefine define, VisualEffectInfo info)
        {
            _table = table;

            //setup source
            _srcTransform = info.srcTransform;
            if (_srcTransform)
            {
                transform.position = _srcTransform.position;
            }

            //setup dest
            _destTransform = info.destTransform;

            _define = define;

            _duration = define.duration;
            _blockTime = define.blockTime;
            _isPersistent = define.isPersistent;
        }

        public void update(float deltaTime)
        {
            // Disabled on every tick so Unity never advances the Animator alongside the manual
            // Update call below.
            if (_animator) _animator.enabled = false;

            switch (_state)
            {
                case EffectState.None:
                    {
                        // Outside test mode a missing source hides the object and leaves the state
                        // None, so every later update retries until a source exists.
                        if (!isTestMode())
                        {
                            if (sourceTransform == null)
                            {
                                gameObject.SetActive(false);
                                return;
                            }

                            if (!gameObject.activeSelf) gameObject.SetActive(true);
                        }

                        _state = EffectState.Started;

                        //init position
                        transform.position = sourceTransform.position;

                        if (_playSoundOnStart && sePlayer)
                        {
                            sePlayer.Play();
                        }
                    }
                    break;
            }

            // Only Paused freezes the effect. Stopped, Dormant and even Finished effects keep
            // ticking the Animator, updateAnim and time.
            if (_state != EffectState.Paused)
            {
                if (_animator)
                {
                    _animator.Update(deltaTime);
                }

                updateAnim(deltaTime);
                // Runs after updateAnim, so a lost source or a hide request changes state in the
                // same tick.
                if (_isPersistent) updatePersistentAnim();

                _time += deltaTime;
                // Time advances before the check. For example, with duration 1 and deltaTime 0.6,
                // the second update reaches 1.2 > 1 and finishes; exactly 1.0 would not.
                checkFinished();
            }
        }

        public void end()
        {
            // A non-persistent effect ended here stays Stopped until finish is called, since
            // checkFinished applies duration only to Started effects.
            if (_state == EffectState.Stopped || _state == EffectState.Finished) return;

            _state = EffectState.Stopped;

            if (_animator)
            {
                _animator.SetTrigger("End");
            }
            stopParticles();
        }

        public void pause()
        {
            // Only a Started effect can pause. None and Dormant effects ignore the call.
            if (_state != EffectState.Started) return;

            _state = EffectState.Paused;
            pauseParticles();
        }

        public void unpause()
        {
            if (_state != EffectState.Paused) return;

            _state = EffectState.Started;
            unpauseParticles();
        }

        public void finish()
        {
            // Finishing works from any state, and only a repeated call is ignored.
            if (_state == EffectState.Finished) return;

            _state = EffectState.Finished;

            // Outside test mode the object is left as it is.
            if (isTestMode())
            {
                gameObject.SetActive(false);
            }

            onFinished?.Invoke(this);
        }

        public bool isFinished()
        {
            return _state == EffectState.Finished;
        }

        public void setVisible(bool visible)
        {
            _visible = visible;
        }

        /// <summary>
        /// With Conditional, calls to this method disappear from builds without UNITY_EDITOR.
        /// </summary>
        [System.Diagnostics.Conditional("UNITY_EDITOR")]
        public void setTestMode(bool value)
        {
        }

        public void modifyColors(IEnumerable<ColorModifyData> modifies)
        {
            if (modifies == null) return;

            // Needs a define that returns an array here. GeneratedAnimationDefine throws
            // NotSupportedException.
            var groups = define.getColorTargetGroups();

            foreach (var data in modifies)
            {
                // Entries for other defines are skipped, so one list can carry changes for many
                // effects.
                if(data.animationRef != define.getDefineRef()) continue;
                // Group indices outside the array are ignored silently.
                if (data.targetIndex < 0 || data.targetIndex >= groups.Length) continue;

                var group = groups[data.targetIndex];
                foreach (var target in group.targets)
                {
                    modifyColorTarget(target, data.getColor());
                }
            }
        }

        public void modifyColorTarget(ColorTarget target, Color color)
        {
            // The path must exist under this transform, as built by BuiltinEffect, because the
            // lookups below use obj without a null check.
            var obj = transform.Find(target.path);

            switch (target.type)
            {
                case ColorTargetType.MeshRenderer:
                    {
                        var meshComp = obj.GetComponent<BattleTable.MeshRendererController>();
                        if (!meshComp)
                        {
                            // A missing controller is added, and its current color then supplies
                            // the alpha that is kept.
                            meshComp = obj.gameObject.AddComponent<BattleTable.MeshRendererController>();//添加mesh组件
                        }
                        //保留原有透明度
                        color.a = meshComp.color.a;
                        meshComp.color = color;
                    }
                    break;
                case ColorTargetType.MeshAnimator:
                    {
                        var animComp = obj.GetComponent<BattleTable.MeshRendererAnimator>();
                        if (!animComp)
                        {
                            animComp = obj.gameObject.AddComponent<BattleTable.MeshRendererAnimator>();
                        }
                        // target.index is a color key index, which modifyGradient uses directly on
                        // the key array.
                        animComp.gradient = modifyGradient(animComp.gradient, target.index, color);
                    }
                    break;
                case ColorTargetType.Light:
                    {
                        var lightComp = obj.GetComponent<Light>();
                        if (lightComp)
                        {
                            //保留原有透明度
                            color.a = lightComp.color.a;
                            lightComp.color = color;
                        }
                    }
                    break;
                case ColorTargetType.ParticleSystem:
                    {
                        var particleComp = obj.GetComponent<ParticleSystem>();
                        // Unlike the mesh cases, a missing particle system is skipped instead of
                        // added.
                        if (!particleComp) break;

                        switch (target.particleType)
                        {
                            case ParticleColorTarget.StartColor:
                                // Module properties are views onto the particle system, so
                                // assigning through the local copy updates the system.
                                var main = particleComp.main;
                                main.startColor = modifyMinMaxGradient(main.startColor, target.index, color);
                                break;
                            case ParticleColorTarget.ColorOverLifetime:
                                {
                                    var colorOverLifetime = particleComp.colorOverLifetime;
                                    colorOverLifetime.color = modifyMinMaxGradient(colorOverLifetime.color, target.index, color);
                                }
                                break;
                            case ParticleColorTarget.ColorBySpeed:
                                {
                                    var colorBySpeed = particleComp.colorBySpeed;
                                    colorBySpeed.color = modifyMinMaxGradient(colorBySpeed.color, target.index, color);
                                }
                                break;
                            case ParticleColorTarget.TrailColorOverLifetime:
                                {
                                    var trail = particleComp.trails;
                                    trail.colorOverLifetime = modifyMinMaxGradient(trail.colorOverLifetime, target.index, color);
                                }
                                break;
                            case ParticleColorTarget.ColorOverTrail:
                                {
                                    var trail = particleComp.trails;
                                    trail.colorOverTrail = modifyMinMaxGradient(trail.colorOverTrail, target.index, color);
                                }
                                break;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Returns false, so the test branches in OnEnable, Start, Update and finish never run
        /// here.
        /// </summary>
        protected bool isTestMode()
        {
            return false;
        }

        protected Color getTestColor()
        {
            return Color.white;
        }

        /// <summary>
        /// Re-disables the Animator whenever the object is enabled, before any update call.
        /// </summary>
        private void OnEnable()
        {
            if (_animator) _animator.enabled = false;
            if (isTestMode())
            {
                var builtin = GetComponent<BuiltinEffect>();
                if (builtin)
                {
                    var groups = builtin.colorTargets;
                    for (int i = 0; i < groups.Length; i++)
                    {
                        foreach (var target in groups[i].targets)
                        {
                            modifyColorTarget(target, getTestColor());
                        }
                    }
                }
                _time = 0;
                _state = EffectState.None;
            }
        }

        private void Start()
        {
            if (isTestMode())
            {
                _time = 0;
                _duration = GetComponent<BuiltinEffect>()?.duration ?? 0;
            }
        }

        private void Update()
        {
            if (isTestMode())
            {
                update(Time.deltaTime);
            }
        }

        private void updatePersistentAnim()
        {
            // Dormant can only be entered from Started. Stopping emission lets live particles fade
            // out, and replay restarts only systems that are not emitting.
            if (sourceTransform == null || !_visible)
            {
                if (_state == EffectState.Started)
                {
                    _state = EffectState.Dormant;
                    stopParticles();
                }
            }
            else
            {
                if (_state == EffectState.Dormant)
                {
                    _state = EffectState.Started;
                    replayParticles();
                }
            }
        }

        private void checkFinished()
        {
            if (_isPersistent)
            {
                // With no particle systems, the loop finds nothing running, so the effect finishes
                // on the first update after end().
                if (_state == EffectState.Stopped)//e.g. dead, play dead anim
                {
                    //all particle systems stopped
                    bool stopped = true;
                    foreach (var particle in particleSystems)
                    {
                        if (!particle.isStopped)
                        {
                            stopped = false;
                            break;
                        }
                    }
                    if (stopped)
                    {
                        finish();
                    }
                }
            }
            else
            {
                // A duration of 0 or less means the effect never finishes by time.
                if (_state == EffectState.Started && _duration > 0 && _time > _duration)
                {
                    finish();
                }
            }
        }

        private void stopParticles()
        {
            foreach (var particle in particleSystems)
            {
                // StopEmitting, applied to child systems too, lets existing particles live out
                // their lifetime.
                if (particle.isEmitting)
                    particle.Stop(true, ParticleSystemStopBehavior.StopEmitting);
            }
        }

        private void replayParticles()
        {
            foreach (var particle in particleSystems)
            {
                if (!particle.isEmitting)
                    particle.Play(true);
            }
        }

        private void pauseParticles()
        {
            foreach (var particle in particleSystems)
            {
                if (!particle.isPaused)
                    particle.Pause(true);
            }
        }

        private void unpauseParticles()
        {
            foreach (var particle in particleSystems)
            {
                if (particle.isPaused)
                    particle.Play(true);
            }
        }

        //colorIndex: 0以及1代表taregt[index].pair.first and pair.second, 其余的代表pair.gradient.colorKeys的索引
        private static ParticleSystem.MinMaxGradient modifyMinMaxGradient(ParticleSystem.MinMaxGradient input, int index, Color color)
        {
            // result is a struct copy in which only the addressed slot changes. In single and
            // two-color modes the original alpha is kept, and in TwoColors any index other than 0
            // writes colorMax. In TwoGradients with 3 min keys, index 4 maps to max key 1.
            var result = input;
            switch (input.mode)
            {
                case ParticleSystemGradientMode.Color:
                    color.a = input.color.a;
                    result.color = color;
                    break;
                case ParticleSystemGradientMode.TwoColors://2个点
                    if (index == 0)
                    {
                        color.a = input.colorMin.a;
                        result.colorMin = color;
                    }
                    else
                    {
                        color.a = input.colorMax.a;
                        result.colorMax = color;
                    }
                    break;
                case ParticleSystemGradientMode.Gradient:
                case ParticleSystemGradientMode.RandomColor://多个点
                    result.gradient = modifyGradient(input.gradient, index, color);
                    break;
                case ParticleSystemGradientMode.TwoGradients:
                    {
                        var minIndicesCount = input.gradientMin.colorKeys.Length;
                        if (index < minIndicesCount)
                        {
                            result.gradientMin = modifyGradient(input.gradientMin, index, color);
                        }
                        else//超过minIndicesCount
                        {
                            result.gradientMax = modifyGradient(input.gradientMax, index - minIndicesCount, color);
                        }
                    }
                    break;
            }
            return result;
        }

        private static Gradient modifyGradient(Gradient input, int index, Color color)
        {
            // Builds a new Gradient that copies mode, color space and alpha keys, so the input
            // gradient object is not written to.
            var colorKeys = input.colorKeys.ToArray();
            var pair = colorKeys[index];
            pair.color = color;
            colorKeys[index] = pair;

            var result = new Gradient();
            result.mode = input.mode;
            result.colorSpace = input.colorSpace;
            result.alphaKeys = input.alphaKeys.ToArray();
            result.colorKeys = colorKeys;

            return result;
        }
    }
}
