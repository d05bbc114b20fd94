// Stand-in for the card engine's GeneratedBuffDefine: a buff made in the editor, with property modifiers and effects.
using System.Collections.Generic;

namespace TouhouCardEngine
{
    public class GeneratedBuffDefine : BuffDefine
    {
        public List<PropModifier> propModifierList = new List<PropModifier>();
        public List<GeneratedEffect> effectList = new List<GeneratedEffect>();
        public GeneratedEffect[] getGeneratedEffects() => effectList.ToArray();
        public override BuffReference[] collectBuffReferences() => BuffReferences.collect(null, effectList);
        public override void ReplaceBuffReference(BuffReference from, BuffReference to) => BuffReferences.replace(null, effectList, from, to);
    }
}
