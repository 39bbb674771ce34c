/*
 * Lists font keys, and Arial is the only member, with value 0.
 */
using SFML.Audio;
using SFML.Graphics;

namespace MMP1_Projekt.Core.GeneralSystems
{
    public enum FontKey
    {
        Arial,
    }
}
