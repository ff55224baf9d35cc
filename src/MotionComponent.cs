using System;
using UnityEngine;
using DeepThought;

/// <summary>
/// An image that circles a centre point as time grows (the screen advances time); it starts
/// transparent, and show/hide fade it in and out.
/// </summary>
public class MotionComponent : ComponentGroup {
    private const float FADE_TIME = 0.3f;
    private const float RADIUS = 40f;
    // Radians a second: one turn in two seconds.
    private const float SPEED = Mathf.PI;

    public float time;

    private Vector2 centre;

    public static MotionComponent create() {
        return new MotionComponent();
    }

    public void init(string name, ScreenSuperclass parentScreen, Vector2 centre, Rect box, string text, string skinPath, string guiStyleName) {
        base.init(name, box, text, skinPath, guiStyleName);
        this.centre = centre;
        currentAlpha = 0;
    }

    public void show() {
        move(1f, FADE_TIME);
    }

    public void hide() {
        move(0f, FADE_TIME);
    }

    public override void update() {
        base.update();
        Rect box = containingBox;
        box.x = centre.x + Mathf.Cos(time * SPEED) * RADIUS - box.width / 2f;
        box.y = centre.y + Mathf.Sin(time * SPEED) * RADIUS - box.height / 2f;
        containingBox = box;
    }
}
