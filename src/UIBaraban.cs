/*
 * Drives one animated slot reel. Spin starts a long value tween, and RotationEvent moves the
 * sprites by each change in the tween value, recycling a sprite to the top with the next mark when
 * it leaves the window. Update counts the spin time down and then switches to stopping:
 * InitStopRotation queues one or two filler marks followed by the result marks. GetNextSprite
 * starts a final tween once only sprite_count + 1 marks remain. That tween's finish chains into a
 * short back rotation and a three-step bump, after which OnBarabanStop is raised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.quavonor.selleren.evt;
using Assets;

public class UIBaraban : MonoBehaviour
{
		public delegate void EventBaraban (UIBaraban baraban);

		public static event EventBaraban OnBarabanStop;

		public ERotateDirection rotateDirection;
	
		public int id = 0;

	
		private List<MarkInfo> marksList = new List<MarkInfo> ();
	
		int currentMarkInList = 0;

		float time_rotation = 0;

		internal Rect visible_rect = new Rect ();

		internal Vector3 start_position = Vector3.zero;
		internal Vector3 finish_position = Vector3.zero;
		internal Vector3 last_delta_position = Vector3.zero;

		public Vector2 visible_size = Vector2.one;
		public int sprite_count = 3;
		float last_pos = 0;

		internal List<MarkInfo> GetMarksResult ()
		{
				return marksResult;
		}

		/// <summary>
		/// Index 0 holds the most recently recycled sprite, so the first sprite_count entries are
		/// the top of the reel.
		/// </summary>
		internal UIBarabanSprite[] GetSpritesResult ()
		{
				return spriteList.GetRange (0, sprite_count).ToArray ();
		}

		private List<MarkInfo> marksResult = new List<MarkInfo> ();
		private List<MarkInfo> lastMarksResult = new List<MarkInfo> ();
		/// <summary>
		/// Overshoot distance added to the stopping tween and then tweened back in OnTweenFinish.
		/// </summary>
		private float backRotationDelta = 30;
		/// <summary>
		/// Scroll speed in position units per second; the spin and stop tweens derive their
		/// durations from it.
		/// </summary>
		private float speed_rotation = 2200;

		bool isPaused = false;

		/// <summary>
		/// Cleared by PrologRotation and InitStopRotation so that Stop cannot shorten an extended
		/// or finishing spin.
		/// </summary>
		private bool canStop = true;

		private List<UIBarabanSprite> spriteList = new List<UIBarabanSprite> ();

		/// <summary>
		/// Each generated sprite is inserted at the front, so the last mark given ends up at index
		/// 0. The rotate direction must be set before this call.
		/// </summary>
		public void Generate (List<MarkInfo> initSprites, BarabanInfo bi)
		{
				if (rotateDirection == ERotateDirection.None)
						throw new System.Exception ("Incorrect Rotate Direction");			
				UIBarabanTools.CalcProperties (this);
				for (int i = 0; i < initSprites.Count; i++) {
						spriteList.Insert (0, UIBarabanTools.GenerateSprite (this, bi, initSprites [i], i));
						lastMarksResult.Add (initSprites [i]);
				}
		}
	
		/// <summary>
		/// Returns false when no marks are queued, and RotationEvent then leaves the sprite where
		/// it is. While stopping, marks are taken from the front of the queue and the normal atlas
		/// is used. While spinning, the list is cycled through and the blurred atlas is used when
		/// it has the sprite.
		/// </summary>
		bool GetNextSprite (UIBarabanSprite sprite)
		{
				if (marksList.Count > 0) {

						// Once only sprite_count + 1 marks remain, a linear tween covers the
						// distance left plus the overshoot at speed_rotation. OnTweenFinish is
						// called when it completes.
						if (marksList.Count == sprite_count + 1) {
								float diff = start_position.y - finish_position.y - (start_position.y - sprite.transform.localPosition.y) + backRotationDelta;
								var tweener = TweenValue.Begin (gameObject, diff / speed_rotation, diff);
								tweener.method = UITweener.Method.Linear;
								tweener.eventReceiver = gameObject;
								tweener.callWhenFinished = "OnTweenFinish";
								tweener.from = 0;
								last_pos = 0;																
						}
						MarkInfo mInfo = null;
						if (rotationMode == ERotationMode.stop_rotation) {
								mInfo = marksList [0];
								marksList.RemoveAt (0);
								sprite.atlas = mInfo.spriteAtlas;
						} else {																					
								mInfo = marksList [currentMarkInList];
								currentMarkInList++;
								if (currentMarkInList >= marksList.Count)
										currentMarkInList = 0;
								if (mInfo.blurspriteAtlas.GetListOfSprites ().Contains (mInfo.spriteName)) {
										sprite.atlas = mInfo.blurspriteAtlas;
								} else {
										sprite.atlas = mInfo.spriteAtlas;
								}
						}
			
						sprite.markInfo = mInfo;
						sprite.spriteName = mInfo.spriteName;
						sprite.MakePixelPerfect ();
				
						return true;
				}
				return false;
		}
	

		internal enum ERotationMode
		{
				start_rotation,
				rotation,
				stop_rotation
		}

		internal ERotationMode rotationMode = ERotationMode.rotation;
	
		/// <summary>
		/// Moves the last sprite_count marks out of the given list into marksResult, keeping their
		/// order, so 128 marks become 125 scrolling marks and 3 results. The earlier results are
		/// kept in lastMarksResult for Spin.
		/// </summary>
		public void InitMarkList (List<MarkInfo> spriteList)
		{
				if (marksResult.Count > 0) {
						lastMarksResult = new List<MarkInfo> (marksResult);
				}
				marksResult.Clear ();
				for (int i = 0; i < sprite_count; i++) {
						marksResult.Insert (0, spriteList [spriteList.Count - 1]);
						spriteList.RemoveAt (spriteList.Count - 1);
				}
				marksList = spriteList;
		}


		/// <summary>
		/// The 20-second tween from 0 to 20 * speed_rotation scrolls at speed_rotation units per
		/// second; Update switches to stopping before it ends.
		/// </summary>
		public void Spin (float time_rotation, float delay)
		{			
				canStop = true;
				this.time_rotation = time_rotation;
				rotationMode = ERotationMode.start_rotation;
				currentMarkInList = 0;
				// Starts at index 1 when the first queued mark has the same empty or non-empty
				// kind as the last mark of the previous result.
				if (lastMarksResult [lastMarksResult.Count - 1].markType == EExtraMarkType.empty && marksList [currentMarkInList].markType == EExtraMarkType.empty) {
						currentMarkInList = 1;
				}
				if (lastMarksResult [lastMarksResult.Count - 1].markType != EExtraMarkType.empty && marksList [currentMarkInList].markType != EExtraMarkType.empty) {
						currentMarkInList = 1;
				}
				last_pos = 0;
				var tweener = TweenValue.Begin (gameObject, 20, 20 * speed_rotation);
				tweener.from = 0;
				tweener.delay = delay;
				tweener.ActionValue = RotationEvent;
		}
	
		void OnApplicationPause (bool pauseStatus)
		{
				isPaused = pauseStatus;
		
				if (gameObject.GetComponent<TweenValue> ()) {
						// If app is paused, disable TweenValue animation
						if (isPaused)
								gameObject.GetComponent<TweenValue> ().enabled = false; 
						else
								gameObject.GetComponent<TweenValue> ().enabled = true;  
				}
		}
	
		void OnApplicationFocus (bool hasFocus)
		{
				isPaused = !hasFocus;
		
				if (gameObject.GetComponent<TweenValue> ()) {
						// If app loses focus, disable TweenValue animation
						if (isPaused)
								gameObject.GetComponent<TweenValue> ().enabled = false; 
						else
								gameObject.GetComponent<TweenValue> ().enabled = true;  
				}
		}
	
		/// <summary>
		/// Only sprite 0 moves by the tween delta; every other sprite is placed one row height
		/// below it. A row height is visible_size.y / sprite_count.
		/// </summary>
		void RotationEvent (object pos)
		{
				Vector3 delta = new Vector3 (0, last_pos - (float)pos, 0);
				last_pos = (float)pos;
				Vector3 firstPosition = Vector3.zero;
				for (int i = 0; i < spriteList.Count; i++) {
						UIBarabanSprite sprite = spriteList [i];
						if (i == 0) {
								sprite.transform.localPosition += delta;
								firstPosition = sprite.transform.localPosition;
						} else {
								sprite.transform.localPosition = firstPosition + new Vector3 (0, -(visible_size.y / sprite_count) * i, 0);
						}

						// A sprite that has left the visible area gets the next mark and moves to
						// the front of spriteList.
						if (UIBarabanTools.CheckSpritePosition (sprite, this)) {
								i++;
								if (GetNextSprite (sprite)) {
										spriteList.Remove (sprite);
										spriteList.Insert (0, sprite); 
								}
						}
				}
		}
		/// <summary>
		/// Extends the spin by the given time and blocks later Stop calls.
		/// </summary>
		internal bool PrologRotation (float time)
		{
				canStop = false;
				time_rotation += time;
				return true;
		}

		/// <summary>
		/// Replaces the remaining spin time with the delay, so the reel begins stopping that many
		/// seconds later.
		/// </summary>
		public void Stop (float time_delay)
		{						
				if (rotationMode == ERotationMode.stop_rotation)
						return;
				if (!canStop)
						return;
				time_rotation = time_delay;
		}

		/// <summary>
		/// Uses the same empty/non-empty check as Spin to pick one or two filler marks from the
		/// cycling list. The result marks follow them, so the reel ends showing marksResult.
		/// </summary>
		void InitStopRotation (float stop_time)
		{
				canStop = false;
				rotationMode = ERotationMode.stop_rotation;
		
				List<MarkInfo> newList = new List<MarkInfo> ();				
				int count;
				if (marksResult [0].markType == EExtraMarkType.empty && marksList [currentMarkInList].markType == EExtraMarkType.empty) {
						count = 2;
				} else if (marksResult [0].markType != EExtraMarkType.empty && marksList [currentMarkInList].markType != EExtraMarkType.empty) {
						count = 2;
				} else {
						count = 1;
				}
				for (int i = 0; i < count; i++) {
						newList.Add (marksList [currentMarkInList]);
						currentMarkInList++;
						if (currentMarkInList >= marksList.Count) {
								currentMarkInList = 0;
						}
				}
				marksResult.ForEach ((mark) => {
						newList.Add (mark);
				});
				marksList = newList;
		}
	
		void Update ()
		{
				if (rotationMode == ERotationMode.start_rotation) {
						// A frame longer than 0.2 seconds uses no spin time, so a hitch or resume
						// does not cut the spin short.
						time_rotation -= Time.deltaTime > 0.2f ? 0 : Time.deltaTime;
						if (time_rotation <= 0) {
								rotationMode = ERotationMode.stop_rotation;				
								InitStopRotation (0.5f);
						}
				} 
		}

		/// <summary>
		/// Only the last reel ends the long sound effect. The tween then returns the overshoot over
		/// 0.2 seconds through RotationEvent.
		/// </summary>
		void OnTweenFinish (UITweener sender)
		{
				if (id == (UISlotController.instance.barabans.Length - 1)) {
						SoundManager.StopLongFX ();
				}
				SoundManager.PlayFX ("baraban", true);
				var tweener = TweenValue.Begin (gameObject, 0.2f, -backRotationDelta);
				last_pos = 0;
				tweener.from = 0;
				tweener.eventReceiver = gameObject;
				tweener.callWhenFinished = "OnEndTweenBackRotation";
				tweener.ActionValue = RotationEvent;
		}

		/// <summary>
		/// Removes the finished tween component before the bump starts.
		/// </summary>
		void OnEndTweenBackRotation (UITweener sender)
		{
				Destroy (sender);
				bump (null);
		}

		private int tweenPositionCounter = 0;
		private Vector3 startPos;

		/// <summary>
		/// Each step tweens the position and calls bump again when it finishes. The moves of -2, +9
		/// and -7 sum to zero. On step 4 the counter is reset, the exact start position is restored
		/// and the stop event is raised.
		/// </summary>
		void bump (UITweener tweener)
		{
				tweenPositionCounter++;
				switch (tweenPositionCounter) {
				case 1:
						startPos = transform.localPosition;					
						var pos1 = TweenPosition.Begin (gameObject, 0.05f, transform.localPosition + new Vector3 (0, -2, 0));
						pos1.eventReceiver = gameObject;
						pos1.callWhenFinished = "bump";
						break;
				case 2:
						var pos2 = TweenPosition.Begin (gameObject, 0.2f, transform.localPosition + new Vector3 (0, 9, 0));
						pos2.eventReceiver = gameObject;
						pos2.callWhenFinished = "bump";
						break;
				case 3:			
						var pos3 = TweenPosition.Begin (gameObject, 0.15f, transform.localPosition + new Vector3 (0, -7, 0));
						pos3.eventReceiver = gameObject;
						pos3.callWhenFinished = "bump";
						break;
				case 4:
						tweenPositionCounter = 0;
						transform.localPosition = startPos;
						if (OnBarabanStop != null) {
								OnBarabanStop (this);
						}
						break;
				}

		}

		internal void AnimateSprite (int id)
		{
				if (spriteList.Count > id) {
						spriteList [id].Animate ();
				}
		}

		internal UIBarabanSprite GetSpriteById (int id)
		{
				if (spriteList.Count > id) {
						return spriteList [id];
				}
				return null;
		}

		/// <summary>
		/// Only the Down direction is handled; any other direction returns the zero vector. With
		/// visible_size.y 300 and 3 rows, row 0 lies 100 units below start_position.
		/// </summary>
		internal Vector3 GetSpritePosition (int id)
		{
				switch (rotateDirection) {
				case ERotateDirection.Down:
						return transform.TransformPoint (start_position - new Vector3 (0, (visible_size.y / sprite_count) * (id + 1), 0));
				}
				return Vector3.zero;
		}

		void OnDrawGizmos ()
		{
				Gizmos.matrix = transform.localToWorldMatrix;
				Gizmos.color = Color.green;
				Gizmos.DrawWireCube (Vector3.zero, visible_size);
		}

	
		internal Vector3 GetSpriteLocalPosition (int id)
		{
				switch (rotateDirection) {
				case ERotateDirection.Down:
						return (start_position - new Vector3 (0, (visible_size.y / sprite_count) * (id + 1), 0));
				}
				return Vector3.zero;
		}
}
