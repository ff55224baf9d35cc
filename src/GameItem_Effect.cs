using UnityEngine;
using DeepThought;

/// <summary>
/// An effect in the level: the particle systems on its object and its children.
/// </summary>
public class GameItem_Effect : GameItem {

    public void show() {
        gameObject.active = true;
    }

    public void hide() {
        gameObject.active = false;
    }

    public void setEmitionRate(float rate) {
        foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>(true)) {
            particles.emissionRate = rate;
        }
    }
}
