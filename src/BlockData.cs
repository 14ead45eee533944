/*
 * One non-floor cell of a level map: its tile char, the group it is pushed with (-1 for tiles
 * that never move), its grid cell and its scene object.
 * The tile char decides the rest. Walls, raised receptor walls and pushable blocks cannot be
 * walked on; every other tile can (obstacles too: Gameplay stops the player on an obstacle that
 * is not yet cleared). A block can be pushed onto floor-like tiles (receptors, path and marker
 * tiles, lowered receptor walls, cleared obstacles) but not onto walls, obstacles or action tiles
 * (entry, exits, doors, links, arrows, shortcuts). Horizontal, vertical and one-way blocks only
 * move along their axis or arrow, as in Gameplay.CanMoveBlock.
 */
using DG.Tweening;
using UnityEngine;

public class BlockData
{
	public char type;

	public int group;

	public int x;

	public int y;

	public bool walkable;

	// Obstacle cleared, or receptor activator sitting on a receptor.
	public bool activated;

	public GameObject gameObject;

	// Save key of the block; defaults to its starting cell, which is unique within a level.
	public int id;

	// Door tag: index into Level.doorKeyCosts and suffix of the door id "<uid>d<tagId>".
	public int tagId;

	public BlockData(char type, int group, int x, int y, GameObject go)
	{
		this.type = type;
		this.group = group;
		this.x = x;
		this.y = y;
		this.gameObject = go;
		this.id = x + y * 1000;
		this.walkable = !IsWall(type) && type != '\u25CF' && !IsPushable(type);
	}

	public Vector2 position
	{
		get { return new Vector2(x, y); }
	}

	public bool stopsBlocks
	{
		get
		{
			if (IsWall(type))
			{
				return true;
			}
			if (type == '\u25CF')
			{
				return !walkable;
			}
			if (IsPushable(type))
			{
				return false;
			}
			if (IsObstacle(type))
			{
				return !activated;
			}
			return !IsFloorLike(type);
		}
	}

	// Sides the player can push from: right means standing at x+1 and pushing LEFT, up means
	// standing at y-1 (above on the map) and pushing DOWN.
	public bool right
	{
		get { return CanMove(Directions.LEFT); }
	}

	public bool left
	{
		get { return CanMove(Directions.RIGHT); }
	}

	public bool up
	{
		get { return CanMove(Directions.DOWN); }
	}

	public bool down
	{
		get { return CanMove(Directions.UP); }
	}

	public bool CanMove(Directions dir)
	{
		int dx;
		int dy;
		switch (dir)
		{
			case Directions.LEFT:
				dx = -1;
				dy = 0;
				break;
			case Directions.DOWN:
				dx = 0;
				dy = -1;
				break;
			case Directions.RIGHT:
				dx = 1;
				dy = 0;
				break;
			case Directions.UP:
				dx = 0;
				dy = 1;
				break;
			default:
				return false;
		}
		switch ((int)type)
		{
			case (int)BlockType.HORIZONTAL:
			case (int)BlockType.HORIZONTAL_ALL_2:
			case (int)BlockType.HORIZONTAL_ALL:
			case (int)BlockType.ALONE_HORIZONTAL:
				if (dy != 0)
				{
					return false;
				}
				break;
			case (int)BlockType.VERTICAL:
			case (int)BlockType.VERTICAL_ALL_2:
			case (int)BlockType.VERTICAL_ALL:
			case (int)BlockType.ALONE_VERTICAL:
				if (dx != 0)
				{
					return false;
				}
				break;
			case (int)BlockType.ALONE_LEFT:
				if (dx != -1)
				{
					return false;
				}
				break;
			case (int)BlockType.ALONE_UP:
				if (dy != 1)
				{
					return false;
				}
				break;
			case (int)BlockType.ALONE_RIGHT:
				if (dx != 1)
				{
					return false;
				}
				break;
			case (int)BlockType.ALONE_DOWN:
				if (dy != -1)
				{
					return false;
				}
				break;
		}
		return !stopsBlocks;
	}

	// Nudges the block a tenth of a cell toward vec and back; the curve shapes the way out and back.
	public void Shake(Vector2 vec, AnimationCurve curve)
	{
		if (gameObject == null)
		{
			return;
		}
		Vector3 offset = new Vector3(vec.x * 0.1f, 0f, vec.y * 0.1f);
		if (curve != null)
		{
			gameObject.transform.DOMove(offset, 0.15f, false).SetRelative(true).SetEase(curve).SetId("blockShake");
		}
		else
		{
			gameObject.transform.DOMove(offset, 0.075f, false).SetRelative(true).SetLoops(2, LoopType.Yoyo).SetId("blockShake");
		}
	}

	// '█' wall, '▒' door wall, '▪' and '□' wall variants.
	public static bool IsWall(char c)
	{
		return c == '\u2588' || c == '\u2592' || c == '\u25AA' || c == '\u25A1';
	}

	// Block kinds of BlockType plus the receptor activator '◊'.
	public static bool IsPushable(char c)
	{
		switch ((int)c)
		{
			case (int)BlockType.HORIZONTAL:
			case (int)BlockType.VERTICAL:
			case (int)BlockType.OMNI_ALL:
			case (int)BlockType.ALONE_OMNI:
			case (int)BlockType.VERTICAL_ALL_2:
			case (int)BlockType.VERTICAL_ALL:
			case (int)BlockType.HORIZONTAL_ALL_2:
			case (int)BlockType.HORIZONTAL_ALL:
			case (int)BlockType.OMNI_ALL_2:
			case (int)BlockType.OMNI_ALL_3:
			case (int)BlockType.ALONE_LEFT:
			case (int)BlockType.ALONE_UP:
			case (int)BlockType.ALONE_RIGHT:
			case (int)BlockType.ALONE_DOWN:
			case (int)BlockType.ALONE_HORIZONTAL:
			case (int)BlockType.ALONE_VERTICAL:
			case (int)BlockType.RECEPTOR_ACTIVATOR:
				return true;
		}
		return false;
	}

	// Fire, air, ice and stone obstacles.
	public static bool IsObstacle(char c)
	{
		return c == '\u0192' || c == '\u00E2' || c == '\u00EE' || c == '\u015D';
	}

	// Receptor '©', save-robot marker '!', advance wall '¦', paths '…' and '†'.
	private static bool IsFloorLike(char c)
	{
		return c == '\u00A9' || c == '!' || c == '\u00A6' || c == '\u2026' || c == '\u2020' || c == '.';
	}
}
