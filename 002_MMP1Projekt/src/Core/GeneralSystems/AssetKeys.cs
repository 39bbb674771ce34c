using SFML.Graphics;
using SFML.Audio;

namespace MMP1_Projekt.Core.GeneralSystems
{
    /// <summary>
    /// Members take implicit values from 0 in declaration order. Inserting a member before the end
    /// shifts every later value.
    /// </summary>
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
        CursorBlackWhite,
        CursorWhiteBlack,
        CursorRainbow,
        ControlsXBox,
        MoveTile
    }
    public enum FontKey
    {
        Arial,
    }

    /// <summary>
    /// Keys of the sound, music and sprite dictionaries. No asset of these kinds is loaded yet,
    /// so they have no members.
    /// </summary>
    public enum SoundKey
    {
    }
    public enum MusicKey
    {
    }
    public enum SpriteKey
    {
    }
}
