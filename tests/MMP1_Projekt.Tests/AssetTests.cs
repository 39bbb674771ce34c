/*
 * Checks asset loading in two ways: the shared AssetManager singleton, filled during game
 * start-up, and a fresh AssetManager. The fresh one returns null for absent keys and throws when a
 * sprite is built from an absent texture. It hands back the very texture added to it. It refuses a
 * second load under a taken key or from a missing file.
 */
using System;
using System.Collections.Generic;
using MMP1_Projekt.Core.GeneralSystems;
using SFML.Graphics;
using Xunit;

namespace MMP1_Projekt.Tests
{
    /// <summary>AssetManager, as Settings.SettingUpAssetManager fills it at start-up.</summary>
    [Collection("Game")]
    public class AssetTests
    {
        private readonly GameFixture fixture;

        public AssetTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void StartUpLoadsEveryTextureAndTheFont()
        {
            // Enum.GetValues walks every TextureKey, so a key added without a start-up load fails
            // this loop.
            foreach (TextureKey key in Enum.GetValues<TextureKey>())
            {
                Assert.NotNull(AssetManager.Instance.GetTexture(key));
            }
            Assert.NotNull(AssetManager.Instance.GetFont(FontKey.Arial));
        }

        [Fact]
        public void MissingKeysGiveNullAndTakenKeysThrow()
        {
            AssetManager assets = new AssetManager();
            Assert.Null(assets.GetTexture(TextureKey.Grass));
            Assert.Null(assets.GetFont(FontKey.Arial));
            Assert.Null(assets.GetSound((SoundKey)0));
            Assert.Null(assets.GetMusic((MusicKey)0));
            Assert.Throws<KeyNotFoundException>(() => assets.LoadSprite((SpriteKey)0, TextureKey.Grass));

            // The singleton lends its Grass texture to the fresh manager, so no file is read for
            // the added texture.
            Texture grass = AssetManager.Instance.GetTexture(TextureKey.Grass);
            assets.AddTexture(TextureKey.Grass, grass);
            Assert.Same(grass, assets.GetTexture(TextureKey.Grass));
            assets.LoadSprite((SpriteKey)0, TextureKey.Grass);
            Assert.Same(grass, assets.spriteDict[(SpriteKey)0].Texture);

            // Grass is already taken by the AddTexture above, so loading it again throws
            // ArgumentException even though the file exists; a free key with a missing file throws
            // LoadingFailedException instead.
            Assert.Throws<ArgumentException>(() => assets.LoadTexture(TextureKey.Grass, "./Assets/sprites/tile/woods/Grass_Tile.png"));
            Assert.Throws<LoadingFailedException>(() => assets.LoadTexture(TextureKey.WorldGrid, "./Assets/missing.png"));
        }
    }
}
