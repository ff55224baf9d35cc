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

    // An effect told to emit is running: a hidden one comes back.
    public void setEmitionRate(float rate) {
        show();
        foreach (ParticleSystem particles in GetComponentsInChildren<ParticleSystem>(true)) {
            particles.emissionRate = rate;
        }
    }
}
