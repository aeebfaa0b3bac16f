// A plain stand-in for the Unity engine: the small components that the game's scripts use.
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 position { get => transform.position; set => transform.position = value; }

        public void MovePosition(Vector2 position) => this.position = position;
    }

    // A circle of the given radius around its object's position.
    public class Collider2D : Component
    {
        public float radius = 0.5f;
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1);
        public Sprite sprite;
    }

    // A blank placeholder: a sprite has only its name here.
    public class Sprite : Object { }

    public class Animator : Component
    {
        public string state { get; private set; }

        public void Play(string stateName) => state = stateName;
    }

    public class AudioSource : Component
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class HideInInspectorAttribute : Attribute { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
