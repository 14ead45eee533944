/*
 * Converts between grid coordinates and world positions around a grid origin (ox, oy). Grid x runs
 * along world x and grid y along negative world z. The origin is added going out, then subtracted
 * and rounded coming back. The start and end helpers offset SharedData's start and end cells and
 * truncate the result to whole cells.
 */
using UnityEngine;

public class Origin
{
	public int ox;
	public int oy;

	public Origin()
	{
		NewOrigin(0, 0);
	}
	
	public Origin(int _ox, int _oy)
	{
		NewOrigin(_ox, _oy);
	}

	public void NewOrigin(int _ox, int _oy)
	{
		ox = _ox;
		oy = _oy;
	}

	public Vector3 ZeroPoint()
	{
		return ToWorld(0, 0, 0);
	}
	
	public Vector3 ToWorld(Vector2 p)
	{
		return ToWorld(p.x, p.y);
	}

	public Vector3 ToWorld(Vector3 p)
	{
		Debug.LogError("ToWorld should not be used with a Vector3, use this 'ToWorld(float X, float Y, float height)' instead ");
		// Treats p.y as height and p.z as the grid y, without negation.
		return ToWorld(p.x, p.z, p.y);
	}
	
	public Vector3 ToWorld(float _X, float _Y, float height = 0f)
	{
		// Origin (2, 5) with cell (1, 3) gives (3, 0, −8).
		return new Vector3(ox + _X, height, -(oy + _Y));
	}

	public Vector3 ToLocal(float _X, float _Y, float height = 0f)
	{
		return new Vector3(_X, height, -(_Y));
	}
	
	public Vector2 ToCoordinate(Vector2 p)
	{
		int x = Mathf.RoundToInt(p.x - ox);
		int y = Mathf.RoundToInt(p.y - oy);

		return new Vector2(x, y);
	}
	
	public Vector2 ToCoordinate(Vector3 p)
	{
		int x = Mathf.RoundToInt(p.x - ox);
		// This is the inverse of ToWorld: (3, 0, −8) with origin (2, 5) returns (1, 3).
		int y = Mathf.RoundToInt(-p.z - oy);
		
		return new Vector2(x, y);
	}

	public Vector2 ToCoordinateRaw(Vector3 p)
	{
		return new Vector2(p.x - ox, -p.z - oy);
	}
	
	public Vector2 FromRelativeToAbsolute(Vector2 p)
	{
		return new Vector2(Mathf.Round(p.x + ox), Mathf.Round(p.y + oy));
	}

	public bool HasEndPoint()
	{
		// A −1 in either coordinate means there is no end point.
		return !(SharedData.endX == -1 || SharedData.endY == -1);
	}

	public Vector3 EndPoint()
	{
		return EndPoint(0, 0);
	}

	public Vector3 EndPoint(double X, double Y)
	{
		// Offsets are added before the int cast, so endX 4 with X −0.5 gives 3.
		return ToWorld((int)(SharedData.endX + X), (int)(SharedData.endY + Y));
	}

	public Vector2 EndPointCoords(double X, double Y)
	{
		return new Vector2((int)(SharedData.endX + X), (int)(SharedData.endY + Y));
	}

	public Vector3 StartPoint()
	{
		return StartPoint(0, 0);
	}
	
	public Vector3 StartPoint(double X, double Y)
	{
		return ToWorld((int)(SharedData.startX + X), (int)(SharedData.startY + Y));
	}

	public Vector2 StartPointCoords(double X = 0, double Y = 0)
	{
		return new Vector2((int)(SharedData.startX + X), (int)(SharedData.startY + Y));
	}
}
