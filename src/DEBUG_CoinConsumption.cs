/*
 * Samples cumulative coin counters from GameStatics once per second into a rolling buffer and
 * graphs them after the camera renders. Awake creates the line material and the buffer. Start
 * launches the sampling coroutine, and OnPostRender reads the buffer.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class DEBUG_CoinConsumption : MonoBehaviour 
{
	/// <summary>
	/// At one sample per second, the graph covers roughly the last 100 seconds.
	/// </summary>
	private const int maxDataNode = 100;
	
	private Material m_lineMaterial;
	
	private LinkedList<Vector3> m_dataList = null;
	
	
	private Color m_totalColor = Color.red;
	private Color m_returnedColor = Color.green;
	private Color m_consumedColor = Color.yellow;
	
	void Awake()
	{
		if( m_lineMaterial == null )
		{
			// Inline shader with alpha blending, no depth writes, no culling and per-vertex color,
			// so GL.Color values draw unlit over the scene.
			m_lineMaterial = new Material( "Shader \"Lines/Colored Blended\" {" +
	         "SubShader { Pass { " +
	         "    Blend SrcAlpha OneMinusSrcAlpha " +
	         "    ZWrite Off Cull Off Fog { Mode Off } " +
	         "    BindChannels {" +
	         "      Bind \"vertex\", vertex Bind \"color\", color }" +
	         "} } }" );
			m_lineMaterial.hideFlags = HideFlags.HideAndDontSave;
			m_lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
		}
		
		m_dataList = new LinkedList<Vector3>();
	}
	
	// Use this for initialization
	void Start ( ) 
	{
		StartCoroutine( checkCoinInfo() );
	}
	
	IEnumerator checkCoinInfo()
	{
		GameStatics gs = GameStatics.instance;
		
		// Each sample packs launched coins in x, returned in y and destroyed in z.
		Vector3 newNode = new Vector3(gs.DEBUG_coinLaunched, gs.DEBUG_coinReturned, gs.DEBUG_coinDestroyed);
		
		if( m_dataList.Count >= maxDataNode )
		{
			m_dataList.RemoveFirst();
		}
		
		m_dataList.AddLast( newNode );
		
		yield return new WaitForSeconds( 1 );
		
		// Restarts itself after the wait, so sampling repeats for as long as the component runs.
		StartCoroutine( checkCoinInfo() );
	}
	
	
	void OnPostRender()
	{
		if( !Com.GUI_VISUAL )
			return;	
			
		m_lineMaterial.SetPass(0);
		GL.LoadOrtho ();
		
		LinkedListNode<Vector3> node1 = m_dataList.First;
		LinkedListNode<Vector3> node2 = null;
		
		// cnt is the number of segments, so x = i/cnt spreads the samples across 0..1. With fewer
		// than two samples, the loop breaks before any division.
		float i = 0.0f; float cnt = m_dataList.Count - 1;
		Vector3 s = new Vector3(); Vector3 e = new Vector3();
		while( node1 != null )
		{
			node2 = node1.Next;
			if( node2 == null )
				break;
			
			Vector3 v1 = node1.Value;
			Vector3 v2 = node2.Value;

			GL.Begin( GL.LINES );
			{
				GL.Color( m_totalColor );
				
				s.Set( i/cnt, 1.0f, 0 );
				e.Set( (i+1)/cnt, 1.0f, 0 );
				
				GL.Vertex( s );	GL.Vertex( e );
			}
			GL.End();

			GL.Begin( GL.LINES );
			{
				GL.Color( m_returnedColor );
				
				// Height is returned/launched: 50 returned of 200 launched plots at y = 0.25,
				// under the total line at y = 1.
				s.Set( i/cnt, v1.y/v1.x, 0 );
				e.Set( (i+1)/cnt, v2.y/v2.x, 0 );
				
				GL.Vertex( s );	GL.Vertex( e );
			}
			GL.End();
			
			
			GL.Begin( GL.LINES );
			{
				GL.Color( m_consumedColor );
				GL.Vertex3(i/cnt, (v1.z) / v1.x, 0);
				GL.Vertex3((i+1)/cnt, (v2.z) / v2.x, 0);
			}
			GL.End();
			
			++i;

			node1 = node2;
		}
	}
	
	void drawGLLine( float x1, float y1, float x2, float y2)
	{
		GL.Vertex( new Vector3(x1/Screen.width, y1/Screen.height, 0) );
	    GL.Vertex( new Vector3(x2/Screen.width, y2/Screen.height, 0) );	
	}
}
