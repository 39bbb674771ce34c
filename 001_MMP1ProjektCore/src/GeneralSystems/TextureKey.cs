/*
 * Lists texture identifiers grouped as cursors, tiles, bats and soldiers, plus more cursors, a
 * controls image and a move tile. Members take implicit sequential values starting at 0, so
 * inserting one shifts the value of every later member.
 */
using SFML.Graphics;

namespace MMP1_Projekt.Core.GeneralSystems
{
    public enum TextureKey
    {
        CursorSilver,
        CursorGold,
        CursorLightBlue,
        CursorDarkBlue,
        CursorGreen,
        CursorRed,
        CursorPink,
        CursorViolet,

        WorldGrid,
        AttackTile,
        HealTile,
        PathTile,
        PickUpTile,
        GrassSimple,
        Grass,

        BatViolet,
        BatBlue,
        BatRed,
        BatGreen,

        SoldierGeneric,
        SoldierAxe,
        SoldierBow,
        SoldierMagic,
        SoldierSpeer,
        SoldierSword,
        SoldierSwordShield,

        /// <summary>
        /// These cursor variants continue the numbering after the soldiers instead of following
        /// CursorViolet.
        /// </summary>
        CursorBlackWhite,
        CursorWhiteBlack,
        CursorRainbow,

        ControlsXBox,
        MoveTile
    }
}
