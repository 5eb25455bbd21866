// Stands in for the game: only what the mod and the example call. Particles and sounds are recorded,
// not drawn or heard.
using System.Globalization;
using Microsoft.Xna.Framework;
using Monocle;

namespace Celeste;

public class Level : Scene
{
	public Session Session = new();
	public ParticleSystem ParticlesBG = new();
}

public class Session
{
	private HashSet<string> flags = new();

	public void SetFlag(string flag, bool setTo = true) => _ = setTo ? flags.Add(flag) : flags.Remove(flag);

	public bool GetFlag(string flag) => flags.Contains(flag);
}

public class ParticleType { }

public class ParticleSystem
{
	public List<ParticleType> Emitted = new();

	public void Emit(ParticleType type, int amount, Vector2 position, Vector2 positionRange) => Emitted.AddRange(Enumerable.Repeat(type, amount));
}

public class StarTrackSpinner
{
	public static ParticleType[] P_Trail = { new(), new(), new() };
}

public static class Audio
{
	public static List<(string Path, Vector2 Position)> Played = new();

	public static void Play(string path, Vector2 position) => Played.Add((path, position));
}

public class MirrorReflection : Component { }

public class PlayerCollider : Component
{
	public Action<Player> OnCollide;

	public PlayerCollider(Action<Player> onCollide) => OnCollide = onCollide;
}

public class Player : Entity
{
	public bool Dead;

	public Player(Vector2 position) : base(position) => Collider = new Hitbox(8f, 11f, -4f, -11f);

	// Calls each player collider whose entity's collider overlaps the player's hitbox.
	public override void Update()
	{
		BoundingBox box = ((Hitbox)Collider).Bounds(Position);
		foreach (Entity entity in Scene.Entities.Where(entity => entity.Collider?.Collide(entity.Position, box) == true))
		{
			entity.Components.OfType<PlayerCollider>().ToList().ForEach(collider => collider.OnCollide(this));
		}
	}

	public Entity Die(Vector2 direction)
	{
		Entity body = Dead ? null : new Entity(Position);
		Dead = true;
		return body;
	}
}

public class EntityData
{
	public Vector2 Position;
	public Vector2[] Nodes;
	public Dictionary<string, object> Values;

	public string Attr(string key, string defaultValue) => Get(key, defaultValue);

	public bool Bool(string key, bool defaultValue = false) => Get(key, defaultValue);

	public float Float(string key, float defaultValue = 0f) => Get(key, defaultValue);

	/// <summary>
	/// Throws when Values is null; Celeste's EntityData returns the default then.
	/// </summary>
	private T Get<T>(string key, T defaultValue) => Values.TryGetValue(key, out object value) ? (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture) : defaultValue;
}
