/*
 * Loads the module and drives the blade through the stub level one frame at a time. Blade places
 * it at (0, 0) with relative nodes, shifted by points[0], so its track is the absolute points. Run
 * steps the blade's whole scene, and at 60 frames a second, 0.5 in a timing attribute is 30
 * frames.
 */
using Celeste;
using Celeste.Mod;
using Celeste.Mod.TheArtOfWar;
using Microsoft.Xna.Framework;
using Monocle;
using TheArtOfWar.Example;
using Xunit;

namespace TheArtOfWar.Tests;

public class BladeTests
{
	private static readonly Vector2[] points = { new(100f, 50f), new(160f, 50f), new(160f, 110f) };

	private static TrackStarMultinodeConfigurable Blade(params (string, object)[] attributes) => (TrackStarMultinodeConfigurable)Host.Place("TheArtOfWar/TrackStarMultinodeConfigurable",
		new() { Position = Vector2.Zero, Nodes = new Vector2[] { new(60f, 0f), new(60f, 60f) }, Values = attributes.ToDictionary(pair => pair.Item1, pair => pair.Item2) }, points[0]);

	private static Level Add(params Entity[] entities)
	{
		Level level = new();
		Array.ForEach(entities, level.Add);
		return level;
	}

	private static Vector2 Run(Entity blade, int frames)
	{
		Enumerable.Range(0, frames).ToList().ForEach(frame => blade.Scene.Update());
		return blade.Position;
	}

	[Fact]
	public void LoaderLoadsTheModule()
	{
		EverestModule module = Host.LoadModule();
		Assert.Same(module, TheArtOfWarModule.Instance);
		Assert.IsType<TheArtOfWarModuleSettings>(TheArtOfWarModule.Settings);
		Assert.IsType<TheArtOfWarModuleSession>(TheArtOfWarModule.Session);
		Assert.IsType<TheArtOfWarModuleSaveData>(TheArtOfWarModule.SaveData);
		Assert.Equal(LogLevel.Verbose, Logger.Levels[nameof(TheArtOfWarModule)]);
		module.Unload();
	}

	[Fact]
	public void PlacesTheBladeFromMapData()
	{
		TrackStarMultinodeConfigurable blade = Blade();
		Assert.Equal(points, blade.Points);
		Assert.Equal(points[0], blade.Position);
		Assert.StartsWith("idle", blade.Sprite.CurrentAnimationID);
		Assert.Equal(-50, blade.Depth);
		Assert.Contains(blade.Components, component => component is MirrorReflection);
		// (130, 50) lies halfway between points[0] and points[1].
		Assert.Equal(new Vector2(130f, 50f), Blade(("startCenter", true)).Position);
	}

	[Fact]
	public void TravelsThroughTheNodesAndBackOrWarps()
	{
		(string, object)[] timing = { ("delay", 0.5f), ("moveTime", 0.5f), ("pauseTime", 1f) };
		// Both blades share one level, so each Run below advances the warping blade too.
		TrackStarMultinodeConfigurable blade = Blade(timing), warping = Blade(timing.Append(("warpToStart", true)).ToArray());
		Add(blade, warping);
		// The 0.5 delay is 30 frames, so after 25 the blade has not left.
		Assert.Equal(points[0], Run(blade, 25));
		// Frame 35 is 5 frames into a 30-frame move: (1 − cos(π/6)) / 2 × 60 ≈ 4.02 along the
		// 60-unit first leg.
		Assert.Equal(104.02f, Run(blade, 10).X, 0.01f);
		Assert.Equal(points[1], Run(blade, 65));
		Assert.Equal(points[2], Run(blade, 100));
		Assert.Equal(points[0], warping.Position);
		// x − y is 50 at points[2], at points[0] and here, so the blade returns along the straight
		// line between them.
		Assert.True(Vector2.Distance(new(120.73f, 70.73f), Run(blade, 30)) < 0.01f);
		Assert.Equal(points[0], Run(blade, 30));
	}

	[Fact]
	public void StartFlagIsClearedAndWaitedFor()
	{
		TrackStarMultinodeConfigurable blade = Blade(("startFlag", "go"));
		Level level = new();
		level.Session.SetFlag("go");
		level.Add(blade);
		// The flag was set before Add, so adding the blade clears it.
		Assert.False(level.Session.GetFlag("go"));
		Assert.Equal(points[0], Run(blade, 60));
		level.Session.SetFlag("go");
		Assert.NotEqual(points[0], Run(blade, 10));
	}

	[Fact]
	public void TouchingPlayerDiesAndStopsTheBlade()
	{
		// A player's hitbox spans x ± 4 and y − 11 to y: touching covers y 47–58 around the blade
		// at (100, 50), away covers y 69–80.
		Player touching = new(points[0] + new Vector2(0f, 8f)), away = new(points[0] + new Vector2(0f, 30f)), dead = new(touching.Position);
		dead.Die(Vector2.Zero);
		TrackStarMultinodeConfigurable blade = Blade(), other = Blade();
		// Players follow the blade in the list, so their collision checks see where it moved that
		// frame.
		Add(blade, touching, away);
		Add(other, dead);
		Vector2 stopped = Run(blade, 1);
		Assert.True(touching.Dead && !away.Dead);
		Assert.Equal(stopped, Run(blade, 30));
		// The second blade's only player was already dead, so it keeps moving.
		Assert.True(Run(other, 31).X > stopped.X + 1f);
	}

	[Fact]
	public void SpinsWithSoundAfterEachPauseAndTrailsWhileMoving()
	{
		// Audio.Played is static and keeps sounds from earlier tests.
		Audio.Played.Clear();
		TrackStarMultinodeConfigurable blade = Blade(("moveTime", 0.5f), ("pauseTime", 1f));
		List<ParticleType> trail = Add(blade).ParticlesBG.Emitted;
		// Takes the digit after "idle": "idle2" gives colour 2.
		int colour = blade.Sprite.CurrentAnimationID[4] - '0';
		Run(blade, 40);
		ParticleType[] emitted = trail.ToArray();
		Assert.Equal(Enumerable.Repeat(StarTrackSpinner.P_Trail[colour], 16), emitted);
		Run(blade, 40);
		Assert.Equal(emitted, trail);
		Assert.Empty(Audio.Played);
		Run(blade, 20);
		Assert.Equal(("event:/game/05_mirror_temple/bladespinner_spin", points[1]), Audio.Played.Single());
		// The colour advances by one and wraps, so 2 gives spin0.
		Assert.Equal($"spin{(colour + 1) % 3}", blade.Sprite.CurrentAnimationID);
	}
}
