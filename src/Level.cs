/*
 * Builds a level from a text map of characters, one row per line, into block data, start and end
 * points, links and collectibles. The constructor copies its settings, splits the map into rows,
 * hashes the map text with CRC-32 and creates a BlockData for every cell that is not '.'. Special
 * characters are then found through GetCharCoords, and named links, collectibles and, for level
 * selectors, info and goto entries are filled after the scan because they all read map
 * coordinates. Lookup methods then answer queries by cell position or link name, returning the
 * plain Collectible and Links records declared below.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Security.Cryptography;
using DamienG.Security.Cryptography;
using Ixmefen.Utils;
using UnityEngine;

public class Level
{
	public string uid;
    public string name;
    /// <summary>
    /// CRC-32 of the map text with every '!' replaced by '.', so maps that differ only in '!' cells
    /// hash alike: "a!b" and "a.b" give the same value.
    /// </summary>
    public uint hashCode;
    public string pack;
    
    public LevelType type;
    /// <summary>
    /// Keyed by the first character of each link entry, which is also the map character whose
    /// position the link takes.
    /// </summary>
    public Dictionary<char, Links> links = new Dictionary<char, Links>();
    public List<Collectible> collectibles = new List<Collectible>();
    public List<Collectible> collects = new List<Collectible>();
    public string progress = String.Empty;

    public int blockIds;
    public List<BlockData> blocks = new List<BlockData>();
    public int[,] walls;
    public int wallCount;
    public List<int> doorKeyCosts = new List<int>();
    private string[] map;
    /// <summary>
    /// Mask text with line breaks removed, indexed as x + y * width to match the map cells.
    /// </summary>
    public char[] mask;
    public bool hasMask;
    public List<BlockData> blocksWithMask;
    public int width;
    public int height;
    public string camera;
    public bool autoClose;
    public bool blockable;
    public bool persistent;
    public bool follow;
    public string[] prefab;
    public string nextLevel;
    public bool levelSel;
    public int difficulty;

    public int minBlockMoves;
    public int timeRequired;
    public bool isTemple;

    /// <summary>
    /// (-1, -1) marks a point that was not found, the same value GetCharCoords returns on a miss.
    /// </summary>
    public Vector2 startPoint = new Vector2(-1, -1);
    public Vector2 endPoint = new Vector2(-1, -1);

    public Dictionary<string, Links> infoLevel = new Dictionary<string, Links>();
    public Dictionary<string, Links> gotoLevel = new Dictionary<string, Links>();
    public List<BlockData> receptors = new List<BlockData>();

    private string[] levelList;
    public  char link;
    public string savebot;
    public Padding padding;
    public Google2u.ThemeDataRow themeColors;
    
    public Level(
        LevelType _type,
        string _uid,
        string _name,
        string _pack,
        string _map,
        string _mask,
        List<string> _links,
        List<string> _collectible,
        List<string> _levelList,
        List<string> _prefab,
        string _nextLevel,
        bool _levelSel,
        bool _autoClose,
        bool _stuckable,
        bool _persistent,
        bool _follow,
        int _difficulty,
        int _minBlockMoves,
        int _timeRequired,
        List<float> _padding,
        Google2u.ThemeDataRow _themeColors,
        bool _temple,
        string progress,
        List<int> doors,
        string _savebot )
    {
        this.type = _type;
        this.name = _name;
        this.pack = _pack;
        this.difficulty = _difficulty;
        this.uid = _uid;

        this.themeColors = _themeColors;
        // Exactly four values give per-side padding; any other count, including three or none,
        // gives a uniform 15.
        if ( _padding.Count == 4 )
        {
            this.padding = new Padding(_padding[0], _padding[1], _padding[2], _padding[3]);
        }else
        {
            padding = new Padding( 15 );
        }
        this.prefab = _prefab.ToArray();
        this.nextLevel = _nextLevel;
        this.levelSel = _levelSel;

        this.autoClose = _autoClose;
        this.blockable = _stuckable;
        this.persistent = _persistent;
        this.follow = _follow;
        this.isTemple = _temple;
        this.minBlockMoves = _minBlockMoves;
        this.timeRequired = _timeRequired;
        
        //CREATE DYNAMIC RECEPTORS
        this.receptors = new List<BlockData>();

        this.levelList = _levelList.ToArray();

        //mask process
        if (_mask != String.Empty)
        {
            // Removing CR and LF makes the flat mask index line up with map cells: with width 10,
            // cell (3, 2) reads mask[23].
            _mask = _mask.Replace("\r", string.Empty).Replace("\n", string.Empty);
            this.mask = _mask.ToArray();
            this.hasMask = true;
            this.blocksWithMask = new List<BlockData>();
        }

        // Rows split on either CRLF or LF; width comes from the first row and height from the row
        // count, and the scan reads each row up to that width.
        this.map = _map.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
        this.hashCode = Crc32.Compute( _map.Replace('!', '.') );

        this.width = map[0].Length;
        this.height = map.Length;

        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                char c = map[y][x];

                if (c != '.')
                {

                    var b = new BlockData( c, -1, x, y, null );
                    int v = x + y * width;

                    if ( hasMask && v >= 0 && v < mask.Length)
                    {
                        char m = mask[x + y * width];

                        if ( m != '\u2588' )
                        {
                          if ( m == b.type )//se for o mesmo tipo de objeto
                              blocksWithMask.Add(b);
                        }
                    }

                    blocks.Add(b);

                }

            }
        }

        // Each point is the first match in row-major order. Except for level selectors and
        // corners, a missing '>' falls back to '~' and then to '‡'.
        startPoint = GetCharCoords('¤');
        endPoint = GetCharCoords('>');

        if (type != LevelType.LevelSelector && type != LevelType.Corner)
        {
            if (endPoint == new Vector2(-1, -1))
                endPoint = GetCharCoords('~');
            if (endPoint == new Vector2(-1, -1))
                endPoint = GetCharCoords('‡');
        }
        // Runs after the map is set because each link's position comes from GetCharCoords.
        Links( _links );

        // Adventure mode reads collectible positions from data; time attack and perfect move place
        // one collectible, id 0, at the end point; other modes add none.
        if ( type == LevelType.Level )
        {
            if( SharedData.gameMode == GameMode.Adventure )
                Collectible( _collectible );
            else if ( SharedData.gameMode == GameMode.TimeAttack )
            {
                collectibles.Add(new Collectible( 0, uid, endPoint));
            }else if ( SharedData.gameMode == GameMode.PerfectMove )
            {
                collectibles.Add(new Collectible( 0, uid, endPoint));
            }
        }

      this.doorKeyCosts = doors;
      this.savebot = _savebot;

      this.progress = progress;

        // Needs levelList, which is filled earlier in the constructor.
        if ( type == LevelType.LevelSelector )
        {
            LevelLinks();
        }
    }

    /// <summary>
    /// Scans top to bottom and left to right, so the first occurrence wins; returns (-1, -1) when
    /// the character is absent.
    /// </summary>
    public Vector2 GetCharCoords(char _char)
    {
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                if (map[y][x] == _char)
                    return new Vector2(x, y);
            }
        }

        return new Vector2(-1,-1);
    }

    /// <summary>
    /// Each entry has the form "x:y", e.g. "3:5" becomes a collectible at (3, 5). A number that
    /// fails to parse becomes 0, and ids count up from 0 in list order.
    /// </summary>
    public void Collectible(List<string> _collectible)
    {
        if (_collectible.Count <= 0)
            return;
        var id = 0;
        foreach (var c in _collectible)
        {
            var v = c.Split(':');
            int posX, posY;

            int.TryParse(v[0], out posX);
            int.TryParse(v[1], out posY);
            collectibles.Add(new Collectible( id, uid, new Vector2(posX, posY) ));
            id++;
        }
    }

    public void LevelLinks()
    {
        int infoIndex = 0;
        int gotoIndex = 0;

        for ( int y = 0; y < height; y++ )
        {
            for (int x = 0; x < width; x++)
            {
                if (map[y][x] == '\u2660' && levelList.Length > infoIndex )
                {
                    infoLevel.Add(x + ":" + y, new Links(infoIndex, levelList[infoIndex], new Vector2(x, y)));
                    infoIndex += 1;
                }

                if (map[y][x] == '\u2666' && levelList.Length > gotoIndex)
                {
                    gotoLevel.Add(x + ":" + y, new Links(gotoIndex, levelList[gotoIndex], new Vector2(x, y)));
                    gotoIndex += 1;
                }

            }
        }

    }

    public string GetLevelInfoName( Vector2 xcoords )
    {
        return GetLevelInfoName((int)xcoords.x, (int)xcoords.y);
    }

    /// <summary>
    /// Returns "LID0" when no info link sits at the cell; the Vector2 overload truncates
    /// coordinates through the int casts.
    /// </summary>
    public string GetLevelInfoName(int X, int Y)
    {
        if ( infoLevel.ContainsKey(X + ":" + Y) )
        {
            return infoLevel[X + ":" + Y].linkTo;
        }

        return "LID0";
    }

    public string GetLevelName( Vector2 xcoords )
    {
        return GetLevelName((int)xcoords.x, (int)xcoords.y);
    }

    /// <summary>
    /// Same lookup over the goto links, with the same "LID0" result on a miss.
    /// </summary>
    public string GetLevelName( int X, int Y )
    {
        if ( gotoLevel.ContainsKey(X + ":" + Y) )
        {
            return gotoLevel[X + ":" + Y].linkTo;
        }

        return "LID0";
    }

    /// <summary>
    /// Returns the coordinates of the first goto link, in dictionary enumeration order, whose
    /// target equals name, or (-1, -1) when none does.
    /// </summary>
    public Vector2 GetLevelLinkPos(string name)
    {


        foreach ( KeyValuePair<string, Links> pair in gotoLevel)
        {
            if ( pair.Value.linkTo == name )
            {
                return pair.Value.coords;
            }
        }
        
        return new Vector2(-1, -1);
    }

    /// <summary>
    /// Each entry has the form "key:target". For "A:L12" the link is stored under 'A' with id equal
    /// to the number of links already present, target "L12", and the position of the first 'A' in
    /// the map. A repeated key makes Dictionary.Add throw.
    /// </summary>
    public void Links(List<string> _links)
    {
        if (_links.Count <= 0)
            return;
        foreach ( var s in _links )
        {
            var v = s.Split(':');

            links.Add(v[0][0], new Links( links.Count  , v[1], GetCharCoords(v[0][0])));
        }
        
    }

    public bool HasLink(char key)
    {
        return links.ContainsKey(key);
    }

    /// <summary>
    /// Returns null for a key with no link, so callers must check the result.
    /// </summary>
    public Links GetLink(char key)
    {
        if ( HasLink(key) )
            return links[key];
        return null;
    }
}

[System.Serializable]
public class Collectible
{
    public int id;
    public Vector2 coords;
    public GameObject gameObject;
    public bool pickedUp;

    /// <summary>
    /// Only the id and coordinates are kept; the level id argument is not stored.
    /// </summary>
    public Collectible( int _id, string _levelId, Vector2 _coords )
    {
        id = _id;
        coords = _coords;
    }
}

public class Links
{
    public int id;
    public string linkTo;
    public Vector2 coords;

    public Links( int _id, string _linkTo, Vector2 _coords)
    {
        id = _id;
        linkTo = _linkTo;
        coords = _coords;

    }

}
