/*
 * Turns a horizontal finger swipe into a single previous-player or next-player call on GUIManager.
 * OnEnable subscribes the finger handlers to the static FingerGestures events, and OnDisable
 * removes them. A finger-down stores the start position, each move compares the current x against
 * it, and a finger-up re-arms the swipe. Start also builds one PathRenderer per possible finger;
 * each one projects screen points onto the world z = 0 plane and draws them as a line with
 * optional markers.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerSelectEvent : MonoBehaviour {
	
	public LineRenderer lineRendererPrefab;
	public GameObject fingerDownMarkerPrefab;
	public GameObject fingerMoveBeginMarkerPrefab;
	public GameObject fingerMoveEndMarkerPrefab;
	public GameObject fingerUpMarkerPrefab;
	
	PathRenderer[] paths;
	
	// Use this for initialization
	void Start () {
		// The array has one slot per finger index that FingerGestures can report, and each
		// renderer's name carries its slot index.
		paths = new PathRenderer[ FingerGestures.Instance.MaxFingers ];	
		for( int i = 0; i < paths.Length; i++ )
			paths[i] = new PathRenderer( i, lineRendererPrefab );
	}
	
	/// <summary>
	/// These two fields are shared by every finger, so a second finger touching down overwrites the
	/// first finger's start position.
	/// </summary>
	Vector2 BeginPos = Vector2.zero;
	/// <summary>
	/// This latch limits each touch to one player switch; CalculateSlider sets it and finger-up
	/// clears it.
	/// </summary>
	bool IsSlided = false;
	void FingerGestures_OnFingerDown( int fingerIndex, Vector2 fingerPos )
	{
		BeginPos = fingerPos;
	}
	void FingerGestures_OnFingerUp( int fingerIndex, Vector2 fingerPos, float timeHeldDown )
	{
		BeginPos = fingerPos;
		// Clearing the latch here lets the next touch trigger another switch.
		IsSlided = false;
	}
	void FingerGestures_OnFingerMoveBegin( int fingerIndex, Vector2 fingerPos )
	{
	}
	void FingerGestures_OnFingerMove( int fingerIndex, Vector2 fingerPos )
	{
		CalculateSlider(fingerPos);
	}
	void FingerGestures_OnFingerMoveEnd( int fingerIndex, Vector2 fingerPos )
	{
	}
	
	void CalculateSlider(Vector2 fingerPos) {
		// A move counts only once the horizontal distance reaches 80 pixels. For example, with a
		// start x of 100, a move to 150 (distance 50) is ignored, while a move to 15 (distance 85)
		// passes.
		if(Mathf.Abs((fingerPos.x - BeginPos.x)) < 80 || IsSlided)
			return;
		// A leftward swipe (negative delta, as in 15 - 100 = -85) selects the previous player; a
		// rightward swipe selects the next.
		if(fingerPos.x - BeginPos.x < 0) {
			GUIManager.PrePlayer();
		} else {
			GUIManager.NextPlayer();
		}
		 // Later moves in the same touch return early until finger-up resets this flag.
		 IsSlided = true;
	}

	
	public static Vector3 GetWorldPos( Vector2 screenPos )
	{
		// Map to world space...
		// Assuming the ball moves on a flat XY-plane
		Ray screenRay = Camera.main.ScreenPointToRay( screenPos );
		// t solves origin.z + t * direction.z = 0. For an origin z of -10 and a direction z of
		// 0.5, t = 20, which gives a point with z = 0.
		float t = -screenRay.origin.z / screenRay.direction.z; // Ray Parameter t for Z = 0 plane.
		return screenRay.GetPoint( t );
	}
	
	// all the code below are just here for testing purpose(showing the user's finger path on the screen)
	// PathRenderer is a utility class that manages the line renderer instance for one finger
	class PathRenderer
	{
		LineRenderer lineRenderer;
		List<Vector3> points = new List<Vector3>();
		List<GameObject> markers = new List<GameObject>();
		
		public PathRenderer( int index, LineRenderer lineRendererPrefab )
		{
			// create line renderer
			lineRenderer = Instantiate( lineRendererPrefab ) as LineRenderer;
			// The copy is named after the prefab plus the finger index, so each finger's line has
			// a distinct name.
			lineRenderer.name = lineRendererPrefab.name + index;
			lineRenderer.enabled = true;
			// With an empty point list, this sets the vertex count to zero, so nothing is drawn
			// yet.
			UpdateLines();
		}
		
		public void Reset()
		{
			// destroy all the points
			points.Clear();
			// Refreshing after the clear drops the vertex count to zero, which hides the old line.
			UpdateLines();
			
			// destroy all the markers
			foreach( GameObject marker in markers )
				Destroy( marker );
			
			markers.Clear();
		}
		
		public void AddPoint( Vector2 screenPos )
		{
			AddPoint( screenPos, null );
		}
		
		public void AddPoint( Vector2 screenPos, GameObject markerPrefab )
		{
			// map to world space...
			Vector3 pos = GetWorldPos( screenPos );
			
			// place marker
			if( markerPrefab )
				AddMarker( pos, markerPrefab );
			
			// line:
			points.Add( pos );
			UpdateLines();
		}
		
		/// <summary>
		/// Taking a Vector2 drops z from the world position, which loses nothing because
		/// GetWorldPos always lands on z = 0.
		/// </summary>
		GameObject AddMarker( Vector2 pos, GameObject prefab )
		{
			GameObject marker = Instantiate( prefab, (Vector3)pos, Quaternion.identity ) as GameObject;
			// The suffix is the count before adding, so markers are numbered 0, 1, 2 and so on
			// until Reset clears the list.
			marker.name = prefab.name + "(" + markers.Count + ")";
			
			markers.Add( marker );
			
			return marker;
		}
		
		void UpdateLines()
		{
			// The vertex count is set first so that every SetPosition index below is in range.
			lineRenderer.SetVertexCount( points.Count );
			
			for( int i = 0; i < points.Count; i++ )
				lineRenderer.SetPosition( i, points[i] );
		}
	}
	
	void OnEnable()
	{
		// Each subscription here is paired with a removal in OnDisable, so a disabled component
		// receives no gesture events.
		FingerGestures.OnFingerDown += FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp += FingerGestures_OnFingerUp;
		FingerGestures.OnFingerMoveBegin += FingerGestures_OnFingerMoveBegin;
		FingerGestures.OnFingerMove += FingerGestures_OnFingerMove;
		FingerGestures.OnFingerMoveEnd += FingerGestures_OnFingerMoveEnd;
	}
	
	void OnDisable()
	{
		FingerGestures.OnFingerDown -= FingerGestures_OnFingerDown;
		FingerGestures.OnFingerUp -= FingerGestures_OnFingerUp;
		FingerGestures.OnFingerMoveBegin -= FingerGestures_OnFingerMoveBegin;
		FingerGestures.OnFingerMove -= FingerGestures_OnFingerMove;
		FingerGestures.OnFingerMoveEnd -= FingerGestures_OnFingerMoveEnd;
	}
	
	/// <summary>
	/// CalculateSlider calls this reference directly, so it must be assigned before any swipe
	/// happens.
	/// </summary>
	public GameGUIManager GUIManager;
}
