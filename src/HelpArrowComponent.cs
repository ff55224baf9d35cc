using System;
using UnityEngine;
using DeepThought;

/// <summary>
/// A help arrow that bobs up and down (or left and right) about its position; it starts
/// transparent, and show/hide fade it in and out.
/// </summary>
public class HelpArrowComponent : ComponentGroup {
    private const float FADE_TIME = 0.3f;
    private const float BOB_SIZE = 10f;
    private const float BOB_SPEED = 6f;

    public bool isUpDown = true;
    public bool isLeftRight = false;

    private Rect home;
    private float time;

    public Vector2 position {
        set {
            home.x = value.x;
            home.y = value.y;
        }
    }

    public static HelpArrowComponent create() {
        return new HelpArrowComponent();
    }

    public void init(string name, ScreenSuperclass parentScreen, Rect box, string text, string skinPath, string guiStyleName) {
        base.init(name, box, text, skinPath, guiStyleName);
        home = box;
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
        time += Time.deltaTime;
        float offset = Mathf.Sin(time * BOB_SPEED) * BOB_SIZE;
        Rect box = home;
        if (isLeftRight) {
            box.x += offset;
        } else if (isUpDown) {
            box.y += offset;
        }
        containingBox = box;
    }
}
