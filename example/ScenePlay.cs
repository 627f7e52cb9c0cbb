/*
 * Wiring of the play states: the Pause page's confirmation popup, the ship's explosion, and the
 * configs that endless mode plays one after another (the classic level files).
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static partial class Scene
{
    static partial void WirePlay()
    {
        Pause pause = PageOf(global::Page.Pause).GetComponent<Pause>();
        pause.PuDefine = Make<PopupDefinePause>("PopupDefinePause", pause.transform);

        // The ship's explosion: a particle system with three particle children (one colour each).
        EffectManager effects = roots.Find(r => r.name == "EffectManager").GetComponent<EffectManager>();
        if (effects.Fx_PlayerDie.GetComponent<ParticleSystem>() == null)
        {
            GameObject fx = new GameObject("Fx_PlayerDie");
            fx.transform.SetParent(Engine.PrefabRoot, false);
            fx.AddComponent<ParticleSystem>();
            for (int i = 0; i < 3; i++)
            {
                Make<ParticleSystem>("Particles" + i, fx.transform).gameObject.SetActive(true);
            }
            effects.Fx_PlayerDie = fx;
        }

        List<WayConfigData> endless = new List<WayConfigData>();
        for (int level = 1; level <= 35; level++)
        {
            WayConfigData config = Resources.Load<WayConfigData>("Levels/Level" + level);
            if (config != null)
            {
                endless.Add(config);
            }
        }
        LevelManager levels = roots.Find(r => r.name == "LevelManager").GetComponent<LevelManager>();
        typeof(LevelManager).GetField("WaveCFs", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(levels, endless.ToArray());
    }
}
