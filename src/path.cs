/*
 * Draws a selected path in the editor: every transform under the object becomes a node in
 * hierarchy order, and consecutive nodes are joined by lines in lineColor.
 */
using UnityEngine;
using System.Collections.Generic;

public class path : MonoBehaviour
{


		public Color lineColor;
		private List<Transform> nodes;

		public void OnDrawGizmosSelected()
		{
				Gizmos.color = lineColor;
				Transform[] allPathTransforms = GetComponentsInChildren<Transform>();
				nodes = new List<Transform>();
				for (int i = 0; i < allPathTransforms.Length; i++)
				{
						// The root is skipped because GetComponentsInChildren includes the
						// object's own transform.
						if (allPathTransforms[i].transform != transform)
						{
									nodes.Add(allPathTransforms[i]);
						}
				}
				for (int i=1; i<nodes.Count; i++ )
				{
						// Lines use world positions, so they follow the path wherever its root stands.
						Vector3 currantNodes = nodes[i].transform.position;
						Vector3 pervNodes = nodes[i - 1].transform.position;
						Gizmos.DrawLine(pervNodes, currantNodes);
				}
		}

}
