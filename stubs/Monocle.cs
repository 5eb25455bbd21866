// Stands in for the game's engine, Monocle: only what the mod and the example call. Colliders
// test overlap with XNA's geometry; sprites keep the playing animation's id and draw nothing.
using Microsoft.Xna.Framework;

namespace Monocle;

public class Entity
{
	public Vector2 Position;
	public Collider Collider;
	public int Depth;
	public Scene Scene;
	public List<Component> Components = new();

	public Entity(Vector2 position) => Position = position;

	public void Add(Component component) => Components.Add(component);

	public virtual void Added(Scene scene) => Scene = scene;

	public virtual void Awake(Scene scene) { }

	public virtual void Update() { }
}

public class Component { }

public class Scene
{
	public List<Entity> Entities = new();
	public float TimeActive;

	/// <summary>
	/// Adds the entity and calls Added and Awake at once; Monocle's scene queues it and does both
	/// at its next entity list update.
	/// </summary>
	public void Add(Entity entity)
	{
		Entities.Add(entity);
		entity.Added(this);
		entity.Awake(this);
	}

	public void Update()
	{
		TimeActive += Engine.DeltaTime;
		// Updates every entity; Monocle skips those whose Active is false, a flag these entities
		// lack.
		Entities.ForEach(entity => entity.Update());
	}

	public bool OnInterval(float interval) => MathF.Floor((TimeActive - Engine.DeltaTime) / interval) < MathF.Floor(TimeActive / interval);
}

public static class Engine
{
	public static float DeltaTime = 1f / 60f;
}

public abstract class Collider
{
	public abstract bool Collide(Vector2 at, BoundingBox box);
}

public class Hitbox : Collider
{
	public Vector2 Offset, Size;

	public Hitbox(float width, float height, float x, float y)
	{
		Size = new Vector2(width, height);
		Offset = new Vector2(x, y);
	}

	public BoundingBox Bounds(Vector2 at) => new(new Vector3(at + Offset, 0f), new Vector3(at + Offset + Size, 0f));

	public override bool Collide(Vector2 at, BoundingBox box) => Bounds(at).Intersects(box);
}

public class Circle : Collider
{
	public float Radius;

	public Circle(float radius) => Radius = radius;

	public override bool Collide(Vector2 at, BoundingBox box) => new BoundingSphere(new Vector3(at, 0f), Radius).Intersects(box);
}

public class ColliderList : Collider
{
	public Collider[] Colliders;

	public ColliderList(params Collider[] colliders) => Colliders = colliders;

	public override bool Collide(Vector2 at, BoundingBox box) => Colliders.Any(collider => collider.Collide(at, box));
}

public class Sprite : Component
{
	public string CurrentAnimationID;

	public void Play(string id) => CurrentAnimationID = id;
}

public class SpriteBank
{
	public Sprite Create(string id) => new();
}

public static class GFX
{
	public static SpriteBank SpriteBank = new();
}

public static class Calc
{
	public static Random Random = new();

	public static T Choose<T>(Random random, params T[] choices) => choices[random.Next(choices.Length)];

	public static float Angle(Vector2 vector) => MathF.Atan2(vector.Y, vector.X);

	public static float Approach(float value, float target, float maxMove) => Math.Clamp(target, value - maxMove, value + maxMove);

	public static Vector2 SafeNormalize(Vector2 vector) => vector == Vector2.Zero ? vector : Vector2.Normalize(vector);
}

public static class Ease
{
	public static float SineInOut(float t) => (1f - MathF.Cos(MathF.PI * t)) / 2f;
}
