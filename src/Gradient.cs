/*
 * Recolours a UI element's vertices with a vertical gradient, from bottomColor at its lowest
 * vertex to topColor at its highest.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Gradient : BaseVertexEffect
{
	[SerializeField]
	private Color32 topColor = Color.white;

	[SerializeField]
	private Color32 bottomColor = Color.black;
	
	public override void ModifyVertices (List<UIVertex> vertexList)
	{
		if (!IsActive ())
		{
			return;
		}
		
		int count = vertexList.Count;
		if (count > 0)
		{
			var bottomY = vertexList[0].position.y;
			var topY = vertexList[0].position.y;
			for (int i = 1; i < count; i++)
			{
				var y = vertexList[i].position.y;
				if (y > topY)
				{
					topY = y;
				}
				else if (y < bottomY)
				{
					bottomY = y;
				}
			}
			
			float uiElementHeight = topY - bottomY;
			for (int i = 0; i < count; i++)
			{
				UIVertex uiVertex = vertexList[i];
				// The vertex's height between the lowest and highest y sets the blend: with y
				// running from -10 to 30, a vertex at 10 gets t = 0.5, halfway between the
				// colours.
				uiVertex.color = Color32.Lerp(bottomColor, topColor, (uiVertex.position.y - bottomY) / uiElementHeight);
				vertexList[i] = uiVertex;
			}
		}
	}
}
