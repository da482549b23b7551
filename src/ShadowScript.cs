/*
 * Builds a nine-piece shadow around a tile from flags for its eight neighbours. Init lazily builds
 * one shared lookup table. Then, for each of the eight outer directions, it reads three flags and
 * turns them into one of eight patterns. It maps each pattern through the table to a piece type
 * and sets that piece's sprite on the direction's renderer. Each instance passed through Init is
 * kept in a static list, so RecycleAllActiveShadows can return them all to the pool at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShadowScript : MonoBehaviour 
{
  /// <summary>
  /// Shared by all instances. Init adds to it and RecycleAllActiveShadows empties it.
  /// </summary>
  static List<ShadowScript> listActiveShadows = new List<ShadowScript>();

  /// <summary>
  /// Nine renderers, one per direction plus the center. The loop in Init assigns only the eight
  /// outer ones.
  /// </summary>
  public SpriteRenderer SpriteRenderer_Top;
  public SpriteRenderer SpriteRenderer_Right;
  public SpriteRenderer SpriteRenderer_Bottom;
  public SpriteRenderer SpriteRenderer_Left;
  public SpriteRenderer SpriteRenderer_TopRight;
  public SpriteRenderer SpriteRenderer_BottomRight;
  public SpriteRenderer SpriteRenderer_BottomLeft;
  public SpriteRenderer SpriteRenderer_TopLeft;
  public SpriteRenderer SpriteRenderer_Center;

  public Sprite sprite_Top;
  public Sprite sprite_Bottom;
  public Sprite sprite_Left;
  public Sprite sprite_Right;
  public Sprite sprite_TopRight;
  public Sprite sprite_BottomRight;
  public Sprite sprite_BottomLeft;
  public Sprite sprite_TopLeft;
  public Sprite sprite_Center;
  /// <summary>
  /// The _Counter sprites are picked when only a corner's diagonal flag is set. For example,
  /// SouthEast with only the bottom-right flag picks TopLeft_Counter.
  /// </summary>
  public Sprite sprite_TopRight_Counter;
  public Sprite sprite_BottomRight_Counter;
  public Sprite sprite_BottomLeft_Counter;
  public Sprite sprite_TopLeft_Counter;

  /// <summary>
  /// None is 0 and maps to a null sprite.
  /// </summary>
  enum SpriteShadowType
  {
    None = 0,
    Top = 1,
    Bottom = 2,
    Left = 3,
    Right = 4,
    TopRight = 5,
    BottomRight = 6,
    BottomLeft = 7,
    TopLeft = 8,
    Center = 9,
    TopRight_Counter = 10,
    BottomRight_Counter = 11,
    BottomLeft_Counter = 12,
    TopLeft_Counter = 13
  }

  /// <summary>
  /// Per direction, eight piece types indexed by the flag pattern Init computes. Created on the
  /// first Init and shared by all instances.
  /// </summary>
  static Dictionary<CardinalDirections, List<SpriteShadowType>> dicShadowTypeConfs;

  // Use this for initialization
  void Start () 
  {
  
  }
  
  // Update is called once per frame
  void Update () 
  {
  }

  /// <summary>
  /// Returns the object to the pool but leaves it in listActiveShadows. RecycleAllActiveShadows is
  /// what clears that list.
  /// </summary>
  public void Recycle()
  {
    GamePoolableManager.Recycle(gameObject);
  }

  /// <summary>
  /// Recycles every listed shadow, then clears the list, so a later call does not recycle them
  /// again.
  /// </summary>
  public static void RecycleAllActiveShadows()
  {
    foreach (ShadowScript t in listActiveShadows)
      t.Recycle();

    listActiveShadows.Clear();
  }

  /** @brief Returns whether Shadow2D did showed actual shadows. NOTE: Returning false implies message has be recycled! */
  public bool Init(bool VISIBLE_TOP, bool VISIBLE_TOP_RIGHT, bool VISIBLE_RIGHT, bool VISIBLE_BOTTOM_RIGHT,
                   bool VISIBLE_BOTTOM, bool VISIBLE_BOTTOM_LEFT, bool VISIBLE_LEFT, bool VISIBLE_TOP_LEFT)
  {
    listActiveShadows.Add(this);

    // For each direction, TWO holds the flag of the neighbour in that direction, and ONE and THREE
    // hold the flags of its two flanking neighbours.
    bool ONE = false;
    bool TWO = false;
    bool THREE = false;

    if (dicShadowTypeConfs == null)
    {
      dicShadowTypeConfs = new Dictionary<CardinalDirections, List<SpriteShadowType>>();

      // Entry order in every list is fixed by the if chain below. Index 0 is all three set, 1 is
      // only TWO and THREE, 2 is only ONE and TWO, 3 is only ONE, 4 is only THREE, 5 is only TWO,
      // 6 is none, and 7 is ONE and THREE without TWO.
      dicShadowTypeConfs.Add(CardinalDirections.SouthEast, new List<SpriteShadowType>
                                                          {
                                                            SpriteShadowType.BottomRight,
                                                            SpriteShadowType.Bottom,
                                                            SpriteShadowType.Right,
                                                            SpriteShadowType.Right,
                                                            SpriteShadowType.Bottom,
                                                            SpriteShadowType.TopLeft_Counter,
                                                            SpriteShadowType.Center,
                                                            SpriteShadowType.Center
                                                          });

      // South, West, North and East use their side piece exactly when TWO, the neighbour on that
      // side, is set, and Center otherwise. The flanking flags make no difference for them.
      dicShadowTypeConfs.Add(CardinalDirections.South, new List<SpriteShadowType>
                                                    {
                                                      SpriteShadowType.Bottom,
                                                      SpriteShadowType.Bottom,
                                                      SpriteShadowType.Bottom,
                                                      SpriteShadowType.Center,
                                                      SpriteShadowType.Center,
                                                      SpriteShadowType.Bottom,
                                                      SpriteShadowType.Center,
                                                      SpriteShadowType.Center
                                                    });

      // All four corner lists share one shape. All three set gives the corner piece. One flank
      // set, with or without the diagonal, gives that flank's side piece. Only the diagonal gives
      // the opposite corner's counter piece. None, or both flanks without the diagonal, gives
      // Center. For SouthWest, ONE is the bottom flag, so index 2 (bottom and bottom-left set)
      // picks Bottom.
      dicShadowTypeConfs.Add(CardinalDirections.SouthWest, new List<SpriteShadowType>
                                                        {
                                                          SpriteShadowType.BottomLeft,
                                                          SpriteShadowType.Left,
                                                          SpriteShadowType.Bottom,
                                                          SpriteShadowType.Bottom,
                                                          SpriteShadowType.Left,
                                                          SpriteShadowType.TopRight_Counter,
                                                          SpriteShadowType.Center,
                                                          SpriteShadowType.Center
                                                        });

      dicShadowTypeConfs.Add(CardinalDirections.West, new List<SpriteShadowType>
                                                        {
                                                          SpriteShadowType.Left,
                                                          SpriteShadowType.Left,
                                                          SpriteShadowType.Left,
                                                          SpriteShadowType.Center,
                                                          SpriteShadowType.Center,
                                                          SpriteShadowType.Left,
                                                          SpriteShadowType.Center,
                                                          SpriteShadowType.Center,
                                                        });

      dicShadowTypeConfs.Add(CardinalDirections.North, new List<SpriteShadowType>
                                                        {
                                                          SpriteShadowType.Top,
                                                          SpriteShadowType.Top,
                                                          SpriteShadowType.Top,
                                                          SpriteShadowType.Center,
                                                          SpriteShadowType.Center,
                                                          SpriteShadowType.Top,
                                                          SpriteShadowType.Center,
                                                          SpriteShadowType.Center,
                                                        });

      dicShadowTypeConfs.Add(CardinalDirections.East, new List<SpriteShadowType>
                                                        {
                                                          SpriteShadowType.Right,
                                                          SpriteShadowType.Right,
                                                          SpriteShadowType.Right,
                                                          SpriteShadowType.Center,
                                                          SpriteShadowType.Center,
                                                          SpriteShadowType.Right,
                                                          SpriteShadowType.Center,
                                                          SpriteShadowType.Center,
                                                        });

      dicShadowTypeConfs.Add(CardinalDirections.NorthWest, new List<SpriteShadowType>
                                                        {
                                                          SpriteShadowType.TopLeft,
                                                          SpriteShadowType.Top,
                                                          SpriteShadowType.Left,
                                                          SpriteShadowType.Left,
                                                          SpriteShadowType.Top,
                                                          SpriteShadowType.BottomRight_Counter,
                                                          SpriteShadowType.Center,
                                                          SpriteShadowType.Center
                                                        });

      dicShadowTypeConfs.Add(CardinalDirections.NorthEast, new List<SpriteShadowType>
                                                        {
                                                          SpriteShadowType.TopRight,
                                                          SpriteShadowType.Right,
                                                          SpriteShadowType.Top,
                                                          SpriteShadowType.Top,
                                                          SpriteShadowType.Right,
                                                          SpriteShadowType.BottomLeft_Counter,
                                                          SpriteShadowType.Center,
                                                          SpriteShadowType.Center
                                                        });
    }

    bool atLeastOneRenderingDone = false;

    // Each pass writes only the renderer for its own direction, so the order of passes does not
    // change the result.
    for (int i = 0; i < 8; i++)
    {
      SpriteShadowType typeSpriteToBeUsed = SpriteShadowType.None;
      // Every case of the switch replaces None, so the dictionary lookup below always finds a key.
      CardinalDirections dirToUse = CardinalDirections.None;
      switch (i)
      {
        case 0:
          dirToUse = CardinalDirections.SouthEast;
          ONE = VISIBLE_RIGHT;
          TWO = VISIBLE_BOTTOM_RIGHT;
          THREE = VISIBLE_BOTTOM;
          break;
        case 1:
          dirToUse = CardinalDirections.South;
          ONE = VISIBLE_BOTTOM_RIGHT;
          TWO = VISIBLE_BOTTOM;
          THREE = VISIBLE_BOTTOM_LEFT;
          break;
        case 2:
          dirToUse = CardinalDirections.SouthWest;
          ONE = VISIBLE_BOTTOM;
          TWO = VISIBLE_BOTTOM_LEFT;
          THREE = VISIBLE_LEFT;
          break;
        case 3:
          dirToUse = CardinalDirections.West;
          ONE = VISIBLE_BOTTOM_LEFT;
          TWO = VISIBLE_LEFT;
          THREE = VISIBLE_TOP_LEFT;
          break;
        case 4:
          dirToUse = CardinalDirections.North;
          ONE = VISIBLE_TOP_LEFT;
          TWO = VISIBLE_TOP;
          THREE = VISIBLE_TOP_RIGHT;
          break;
        case 5:
          dirToUse = CardinalDirections.East;
          ONE = VISIBLE_TOP_RIGHT;
          TWO = VISIBLE_RIGHT;
          THREE = VISIBLE_BOTTOM_RIGHT;
          break;
        case 6:
          dirToUse = CardinalDirections.NorthWest;
          ONE = VISIBLE_LEFT;
          TWO = VISIBLE_TOP_LEFT;
          THREE = VISIBLE_TOP;
          break;
        case 7:
          dirToUse = CardinalDirections.NorthEast;
          ONE = VISIBLE_TOP;
          TWO = VISIBLE_TOP_RIGHT;
          THREE = VISIBLE_RIGHT;
          break;
      }

      List<SpriteShadowType> listOfConfs = dicShadowTypeConfs[dirToUse];

      // The eight branches cover all eight combinations of the three flags, so exactly one index
      // is picked and the piece never stays None. For example, East with TOP_RIGHT and RIGHT set
      // but not BOTTOM_RIGHT is ONE and TWO without THREE, index 2, which is Right.
      if (ONE && TWO && THREE) // Corner TipIzq
        typeSpriteToBeUsed = listOfConfs[0];
      else
        if (!ONE && TWO && THREE) // TOP
          typeSpriteToBeUsed = listOfConfs[1];
        else
          if (ONE && TWO && !THREE)
            typeSpriteToBeUsed = listOfConfs[2];
          else
            if (ONE && !TWO && !THREE)
              typeSpriteToBeUsed = listOfConfs[3];
            else
              if (!ONE && !TWO && THREE)
                typeSpriteToBeUsed = listOfConfs[4];
              else
                if (!ONE && TWO && !THREE)
                  typeSpriteToBeUsed = listOfConfs[5];
                else
                  if (!ONE && !TWO && !THREE)
                    typeSpriteToBeUsed = listOfConfs[6];
                  else
                    if (ONE && !TWO && THREE)
                      typeSpriteToBeUsed = listOfConfs[7];
   

      // The chosen sprite replaces whatever an earlier Init left on this renderer of the pooled
      // object.
      Sprite spriteToBeUsed = GetSpriteBasedOnShadowType(typeSpriteToBeUsed);
      SpriteRenderer renderToAssignSprite = GetSpriteRendererBasedOnCardinalType(dirToUse);
      renderToAssignSprite.sprite = spriteToBeUsed;
      atLeastOneRenderingDone = true;
    }

    if (!atLeastOneRenderingDone)
    {
      if (listActiveShadows.Contains(this))
        listActiveShadows.Remove(this);
      Recycle();
      return false;
    }

    return true;
  }

  /// <summary>
  /// None gives the center renderer, and any direction not listed gives null.
  /// </summary>
  SpriteRenderer GetSpriteRendererBasedOnCardinalType(CardinalDirections dirToUse)
  {
    switch (dirToUse)
    {
      case CardinalDirections.None:
        return SpriteRenderer_Center;
      case CardinalDirections.North:
        return SpriteRenderer_Top;
      case CardinalDirections.East:
        return SpriteRenderer_Right;
      case CardinalDirections.South:
        return SpriteRenderer_Bottom;
      case CardinalDirections.West:
        return SpriteRenderer_Left;
      case CardinalDirections.NorthEast:
        return SpriteRenderer_TopRight;
      case CardinalDirections.SouthEast:
        return SpriteRenderer_BottomRight;
      case CardinalDirections.SouthWest:
        return SpriteRenderer_BottomLeft;
      case CardinalDirections.NorthWest:
        return SpriteRenderer_TopLeft;
    }

    return null;
  }

  /// <summary>
  /// None and any value not listed give null, which clears a renderer's sprite when assigned.
  /// </summary>
  Sprite GetSpriteBasedOnShadowType(SpriteShadowType type)
  {
    switch (type)
    {   
      case SpriteShadowType.None:
        return null;
      case SpriteShadowType.Top:
        return sprite_Top;
      case SpriteShadowType.Bottom:
        return sprite_Bottom;
      case SpriteShadowType.Left:
        return sprite_Left;
      case SpriteShadowType.Right:
        return sprite_Right;
      case SpriteShadowType.TopRight:
        return sprite_TopRight;
      case SpriteShadowType.BottomRight:
        return sprite_BottomRight;
      case SpriteShadowType.BottomLeft:
        return sprite_BottomLeft;
      case SpriteShadowType.TopLeft:
        return sprite_TopLeft;
      case SpriteShadowType.Center:
        return sprite_Center;
      case SpriteShadowType.TopRight_Counter:
        return sprite_TopRight_Counter;
      case SpriteShadowType.BottomRight_Counter:
        return sprite_BottomRight_Counter;
      case SpriteShadowType.BottomLeft_Counter:
        return sprite_BottomLeft_Counter;
      case SpriteShadowType.TopLeft_Counter:
        return sprite_TopLeft_Counter;
    }

    return null;
  }
}
