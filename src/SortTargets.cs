/*
 * Renames the children 1, 2, 3 and so on in hierarchy order, and draws editor gizmo lines from
 * each child to the next-numbered one so the path is visible.
 */
using UnityEngine;

public class SortTargets : MonoBehaviour
{
	int x;
	public Color pathColor = new Color(1.0f, 0.5f, 0);
	Transform firstNode;

	void Start()
	{												
		foreach (Transform piece in transform)
		{
			// x keeps this from going past the first child, so firstNode is the first child in
			// hierarchy order.
			if (x == 0)
			{
				firstNode = piece;
				x++;
			}
		}
	}

	void OnDrawGizmos()
	{
		int z = 1;
		Gizmos.color = pathColor;
		
		foreach (Transform t_piece in transform)
		{
			if (t_piece.name != z.ToString())
			{
				t_piece.name = z.ToString();
			}
			z++;
			
			// Looks up the next number by name; the last child finds none and draws no line.
			Transform nextPiece = transform.FindChild(z.ToString());
			
			if (nextPiece)
			{
				Gizmos.DrawLine(t_piece.position, nextPiece.position);
			}
			
		}
	}
}
