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
						if (allPathTransforms[i].transform != transform)
						{
									nodes.Add(allPathTransforms[i]);
						}
				}
				for (int i=1; i<nodes.Count; i++ )
				{
						// Lines use local positions, so they match world space only when the path
						// root is at the origin without rotation or scale.
						Vector3 currantNodes = nodes[i].transform.localPosition;
						Vector3 pervNodes = nodes[i - 1].transform.localPosition;
						Gizmos.DrawLine(pervNodes, currantNodes);
				}
		}

}
