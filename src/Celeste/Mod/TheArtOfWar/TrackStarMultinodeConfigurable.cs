/*
 * Moves a spinning blade hazard around the loop formed by its placement position and nodes, easing
 * along each segment and pausing between segments. Update runs a pause-then-move cycle:
 * OnTrackStart is called when a pause ends and OnTrackEnd when a segment finishes. CurrentPoint
 * and Percent together fix the position, and an optional session flag holds all movement until it
 * is set.
 */
using System;
using Microsoft.Xna.Framework;
using Celeste.Mod.Entities;
using Monocle;


namespace Celeste.Mod.TheArtOfWar;

[CustomEntity("TheArtOfWar/TrackStarMultinodeConfigurable")]
internal class TrackStarMultinodeConfigurable : Entity
{
		public Vector2[] Points { get; private set; }

		public float PauseLength;

		public float MoveTime;

		public bool Up;

		public float PauseTimer;

		public bool Moving;

		public float Angle;

		public float Percent;

		public int CurrentPoint;

		public bool WarpToStart;

		public Sprite Sprite;

		private int colorID;

		private bool trail;

		private bool hasStarted;

		public string StartFlag;

		public bool hasStartFlag;

		public TrackStarMultinodeConfigurable(EntityData data, Vector2 offset)
			: base(data.Position + offset)
		{
			Up = true;
			Moving = true;
			Collider = new ColliderList(new Circle(6f), new Hitbox(16f, 4f, -8f, -3f));
			Add(new PlayerCollider(OnPlayer));
			Add(Sprite = GFX.SpriteBank.Create("moonBlade"));
			colorID = Calc.Choose(Calc.Random, 0, 1, 2);
			Sprite.Play("idle" + colorID);
			Depth = -50;
			Add(new MirrorReflection());

			StartFlag = data.Attr("startFlag", "");
			hasStartFlag = !StartFlag.Equals("");

		//	 Points as vector2 array

			Points = new Vector2[data.Nodes.GetLength(0) + 1];
			// Point 0 is the placement position and each node follows in order, all shifted by the
			// same offset, so the path loops back to point 0.
			Points[0] = data.Position + offset;
			for (int i = 0; i < data.Nodes.GetLength(0); i++)
			{

				Points[i + 1] = data.Nodes[i] + offset;
				
			}

		//	 angle between points
			Angle = Calc.Angle(Points[0] - Points[1]);
		//	 bool for start center percent
			Percent = (data.Bool("startCenter") ? 0.5f : 0f);
			if (Percent == 1f)
			{
				Up = false;
			}

			CurrentPoint = 0;

		//	 configurable stuff
			PauseTimer = data.Float("delay");
			MoveTime = data.Float("moveTime", 0.9f);
			PauseLength = data.Float("pauseTime", 0.3f);
			WarpToStart = data.Bool("warpToStart");
			
			UpdatePosition();

		}

		/// <summary>
		/// Eases from CurrentPoint toward the next point, wrapping after the last one. For example,
		/// with three points and CurrentPoint 2, the blade heads to point 0.
		/// </summary>
		public void UpdatePosition()
		{
			int nextPoint = CurrentPoint + 1;
			if (nextPoint >= Points.GetLength(0))
			{
				nextPoint = 0;
			}

		//	 lerp between points
			Position = Vector2.Lerp(Points[CurrentPoint], Points[nextPoint], Ease.SineInOut(Percent));
		}

		/// <summary>
		/// Clears the start flag each time the entity is added, so the blade waits until something
		/// sets the flag again.
		/// </summary>
		public override void Added(Scene scene)
		{
			base.Added(scene);

			//add start flag to false when added to scene
			if (hasStartFlag)
            {
				(Scene as Level).Session.SetFlag(StartFlag, false);
            }
			
		}

		public override void Awake(Scene scene)
		{
			base.Awake(scene);
			// Starts the spin animation; hasStarted is still false, so this first call plays no
			// sound.
			OnTrackStart();
		}

		public override void Update()
		{
			base.Update();

			bool startFlagActive = true;

			if (hasStartFlag)
			{
				startFlagActive = (Scene as Level).Session.GetFlag(StartFlag);
			}

			if (Moving && startFlagActive)
			{



				if (PauseTimer > 0f)
				{
					PauseTimer -= Engine.DeltaTime;
					if (PauseTimer <= 0f)
					{
						OnTrackStart();
					}

				}
				else
				{
					// Advances by DeltaTime/MoveTime per frame, so a segment takes MoveTime
					// seconds; at 60 fps with MoveTime 0.9 the step is about 0.0185.
					Percent = Calc.Approach(Percent, 1f, Engine.DeltaTime / MoveTime);
					UpdatePosition();
					if (Percent == 1f)
					{
						PauseTimer = PauseLength;
						Percent = 0f;
						OnTrackEnd();
					}
					// Trail particles appear only between OnTrackStart and OnTrackEnd, at most
					// once every 0.03 seconds.
					if (trail && Scene.OnInterval(0.03f))
					{
						(Scene as Level).ParticlesBG.Emit(StarTrackSpinner.P_Trail[colorID], 1, Position, Vector2.One * 3f);
					}
				}
			}


		}

		public virtual void OnPlayer(Player player)
		{
			if (player.Die(Calc.SafeNormalize(player.Position - Position)) != null)
			{
				Moving = false;
			}
		}

		public virtual void OnTrackStart()
		{
			colorID++;
			colorID %= 3;
			Sprite.Play("spin" + colorID);
			if (hasStarted)
			{
				Audio.Play("event:/game/05_mirror_temple/bladespinner_spin", Position);
			}
			hasStarted = true;
			trail = true;
		}

		public virtual void OnTrackEnd()
		{
			CurrentPoint++;
			// With three points and WarpToStart set, finishing segment 1→2 makes CurrentPoint 2,
			// and 2+1 equals 3, so the blade snaps to point 0 and skips the closing segment.
			// Without WarpToStart, segment 2→0 runs, and then CurrentPoint 3 wraps to 0.
			if (CurrentPoint + 1 == Points.GetLength(0) && WarpToStart)
			{
				CurrentPoint = 0;
				UpdatePosition();
			}
			else if (CurrentPoint == Points.GetLength(0))
			{
				CurrentPoint = 0;
			}
			trail = false;
		}
	
}
