/*
 * A tile drawn from several stacked textures. It builds one sprite per texture key, placed at the
 * tile's position, instead of the base class's single sprite.
 */
using System.Collections;
using MMP1_Projekt.Core.GeneralSystems;
using MMP1_Projekt.Game;
using SFML.Graphics;
using SFML.System;

namespace MMP1_Projekt.Core.GridManagement
{
    class MultiLayerTile : BaseTile
    {
        public int textureNr = 0;
        public ArrayList textureList = new ArrayList();
        public ArrayList spriteList = new ArrayList();

        public MultiLayerTile(int cost, ArrayList list, Vector2f pos, string desc = "Multi") : base(cost, pos, desc)
        {
            textureList = list;
            // The base constructor already called this override while textureList was still the
            // empty initializer list, so this second call builds the real sprites.
            LoadContent();
        }

        public override void LoadContent()
        {
            foreach (TextureKey tex in textureList)
            {
                Sprite s = new Sprite(AssetManager.Instance.textureDict[tex]);
                s.Position = gridPosition;
                spriteList.Add(s);
            }
        }
    }

}
