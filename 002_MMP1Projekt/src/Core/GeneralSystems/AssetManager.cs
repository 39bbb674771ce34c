/*
 * Keeps loaded textures, sounds, music, fonts and sprites in one dictionary per kind, keyed by
 * enums, on a single instance created on first access. Add methods store ready-made objects, Load
 * methods first build the object from a file path, and Get methods look assets up by key. Sprites
 * can reuse a texture already registered under a TextureKey, so such textures must be loaded
 * before the sprites that refer to them.
 */
using System.Collections.Generic;
using SFML.Audio;
using SFML.Graphics;

namespace MMP1_Projekt.Core.GeneralSystems
{
    public class AssetManager
    {
        private static AssetManager instance;
        public static AssetManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AssetManager();
                }
                return instance;
            }
        }

        #region Dictionaries

        /// <summary>
        /// The dictionary references cannot be replaced, but any caller can change their contents.
        /// Other code, such as the range overlay drawing in DrawManager, reads textureDict directly
        /// and throws on a missing key, unlike GetTexture.
        /// </summary>
        public readonly Dictionary<TextureKey, Texture> textureDict = new Dictionary<TextureKey, Texture>();
        public readonly Dictionary<SoundKey, Sound> soundDict = new Dictionary<SoundKey, Sound>();
        #region Music
        public readonly Dictionary<MusicKey, Music> musicDict = new Dictionary<MusicKey, Music>();
        #endregion
        public readonly Dictionary<FontKey, Font> fontDict = new Dictionary<FontKey, Font>();
        public readonly Dictionary<SpriteKey, Sprite> spriteDict = new Dictionary<SpriteKey, Sprite>();

        #endregion

        #region Asset-Handling

        #region Texture
        public void AddTexture(TextureKey key, Texture tex)
        {
            // Dictionary.Add throws on a key that is already present, so every Add and Load method
            // rejects duplicates instead of overwriting them.
            textureDict.Add(key, tex);
        }

        public void LoadTexture(TextureKey key, string path)
        {
            // The dictionary is changed only after the file has loaded, so a failed load leaves it
            // as it was.
            Texture buffer = new Texture(path);
            textureDict.Add(key, buffer);
        }

        #endregion

        #region Sound
        public void AddSound(SoundKey key, Sound snd)
        {
            soundDict.Add(key, snd);
        }

        public void LoadSound(SoundKey key, string path)
        {
            Sound sound = new Sound(new SoundBuffer(path));
            soundDict.Add(key, sound);
        }

        #endregion

        #region Music
        public void AddMusic(MusicKey key, Music mus)
        {
            musicDict.Add(key, mus);
        }

        public void LoadMusic(MusicKey key, string path)
        {
            Music music = new Music(path);
            musicDict.Add(key, music);
        }

        #endregion

        #region Font
        public void AddFont(FontKey key, Font fon)
        {
            fontDict.Add(key, fon);
        }

        public void LoadFont(FontKey key, string path)
        {
            Font font = new Font(path);
            fontDict.Add(key, font);
        }

        #endregion

        #region Sprite
        public void AddSprite(SpriteKey key, Sprite spr)
        {
            spriteDict.Add(key, spr);
        }

        public void LoadSprite(SpriteKey key, TextureKey textureKey)
        {
            // Throws KeyNotFoundException if the texture key was never registered. The sprite uses
            // the stored texture object.
            Sprite sprite = new Sprite(textureDict[textureKey]);
            spriteDict.Add(key, sprite);
        }

        public void LoadSprite(SpriteKey spriteKey, TextureKey textureKey, string path)
        {
            Texture tex = new Texture(path);
            Sprite sprite = new Sprite(tex);
            // The texture is added before the sprite. If textureKey is already taken, Add throws
            // and no sprite is registered either.
            textureDict.Add(textureKey, tex);
            spriteDict.Add(spriteKey, sprite);
        }

        #endregion
        #endregion

        #region Return Assets

        /* Textures */
        public Texture GetTexture(TextureKey key)
        {
            // A missing key yields null from GetValueOrDefault, so this returns null instead of
            // throwing. The same holds for the other Get methods.
            if (textureDict.GetValueOrDefault(key) != null)
            {
                return textureDict.GetValueOrDefault(key);
            }
            return null;
        }

        /* Sounds */

        public Sound GetSound(SoundKey key)
        {
            if (soundDict.GetValueOrDefault(key) != null)
            {
                return soundDict.GetValueOrDefault(key);
            }
            return null;
        }

        /* Music */
        public Music GetMusic(MusicKey key)
        {
            if(musicDict.GetValueOrDefault(key) != null)
            {
                return musicDict.GetValueOrDefault(key);
            }
            return null;
        }

        /* Font */

        public Font GetFont(FontKey key)
        {
            if (fontDict.GetValueOrDefault(key) != null)
            {
                return fontDict.GetValueOrDefault(key);
            }
            return null;
        }

        #endregion
    }
}
