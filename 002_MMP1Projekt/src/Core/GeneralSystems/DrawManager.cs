/*
 * Collects sprites and texts that other code queues into numbered layers during a frame, then
 * draws everything to the game loop's window in a fixed back-to-front order and empties the
 * queues. Init must run first: it stores the loop and the map and creates the lists. Tiles, the
 * grid and the selected unit's range overlays are taken straight from the map and the cursor each
 * frame, and unit sprites are gathered from the map according to game mode and player count.
 * Because Draw ends by recreating every list, anything placed with AddToLayer shows for one frame
 * only and must be added again before the next Draw.
 */
using MMP1_Projekt.Core.GridManagement;
using SFML.Graphics;
using SFML.System;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace MMP1_Projekt.Core.GeneralSystems
{
    class DrawManager
    {
        /// <summary>
        /// Names the queues for AddToLayer. Layer_0 to Layer_9 are drawn in numeric order below the
        /// unit sprites, while Layer_Feedback and Layer_Transition are drawn after the units, with
        /// Transition last.
        /// </summary>
        public enum DrawLayer
        {
            Layer_0,
            Layer_1,
            Layer_2,
            Layer_3,
            Layer_4,
            Layer_5,
            Layer_6,
            Layer_7,
            Layer_8,
            Layer_9,
            Layer_Feedback,
            Layer_Transition
        }

        /// <summary>
        /// Created on first access through Instance, so every caller shares the same queues.
        /// </summary>
        public static DrawManager instance;
        public static DrawManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DrawManager();
                }
                return instance;
            }
        }

        #region Layer Listen
        /// <summary>
        /// tileLayer is swapped for the map's tile list each frame, and entityLayer is refilled
        /// from the map and cursor each frame. Both hold untyped objects, so each element must be
        /// of the type the draw loops cast it to.
        /// </summary>
        ArrayList tileLayer;
        ArrayList entityLayer;

        /// <summary>
        /// One sprite queue per DrawLayer value, filled by AddToLayer and replaced by ResetLayers.
        /// </summary>
        ArrayList layer0_sprite;
        ArrayList layer1_sprite;
        ArrayList layer2_sprite;
        ArrayList layer3_sprite;
        ArrayList layer4_sprite;
        ArrayList layer5_sprite;
        ArrayList layer6_sprite;
        ArrayList layer7_sprite;
        ArrayList layer8_sprite;
        ArrayList layer9_sprite;
        ArrayList layerFeedback_sprite;
        ArrayList layerTransition_sprite;

        /// <summary>
        /// One text queue per DrawLayer value. Within a layer, texts are drawn after that layer's
        /// sprites and so cover them.
        /// </summary>
        ArrayList layer0_text;
        ArrayList layer1_text;
        ArrayList layer2_text;
        ArrayList layer3_text;
        ArrayList layer4_text;
        ArrayList layer5_text;
        ArrayList layer6_text;
        ArrayList layer7_text;
        ArrayList layer8_text;
        ArrayList layer9_text;
        ArrayList layerFeedback_text;
        ArrayList layerTransition_text;

        #endregion

        #region Needed Variables for Drawing

        /// <summary>
        /// Both are set only in Init. The loop supplies the window every draw goes to, and the map
        /// supplies tiles and units.
        /// </summary>
        Loop.GameLoop gameLoop;
        GridManagement.GridMap map;

        #endregion

        #region Init
        /// <summary>
        /// Must be called before the first AddToLayer or Draw, because every list field stays null
        /// until ResetLayers runs. Calling it again drops whatever was queued.
        /// </summary>
        public void Init(Loop.GameLoop gameLoop, GridManagement.GridMap map)
        {
            this.gameLoop = gameLoop;
            this.map = map;
            ResetLayers();
        }
        #endregion

        #region Layer-Handling

        #region Layer-Reset

        /// <summary>
        /// Assigning new lists instead of calling Clear matters for tileLayer. After GetTileLayer
        /// it refers to the map's own tile list, which Clear would empty.
        /// </summary>
        void ResetLayers()
        {
            layer0_sprite = new ArrayList();
            layer1_sprite = new ArrayList();
            layer2_sprite = new ArrayList();
            layer3_sprite = new ArrayList();
            layer4_sprite = new ArrayList();
            layer5_sprite = new ArrayList();
            layer6_sprite = new ArrayList();
            layer7_sprite = new ArrayList();
            layer8_sprite = new ArrayList();
            layer9_sprite = new ArrayList();
            layerFeedback_sprite = new ArrayList();
            layerTransition_sprite = new ArrayList();

            layer0_text = new ArrayList();
            layer1_text = new ArrayList();
            layer2_text = new ArrayList();
            layer3_text = new ArrayList();
            layer4_text = new ArrayList();
            layer5_text = new ArrayList();
            layer6_text = new ArrayList();
            layer7_text = new ArrayList();
            layer8_text = new ArrayList();
            layer9_text = new ArrayList();
            layerFeedback_text = new ArrayList();
            layerTransition_text = new ArrayList();

            tileLayer = new ArrayList();
            entityLayer = new ArrayList();
        }

        #endregion

        #region Set Layer

        /// <summary>
        /// Points tileLayer at map.tileList itself without copying it, so tiles the map adds or
        /// removes show in the next frame.
        /// </summary>
        void GetTileLayer()
        {
            tileLayer = map.tileList;
        }

        /// <summary>
        /// Appends to entityLayer without clearing it, so it relies on ResetLayers having emptied
        /// the list since the last call. A second call in one frame would draw every unit twice.
        /// </summary>
        void GetEntityLayer()
        {
            // The campaign draws its player, enemy and neutral units. In multiplayer, player
            // numbers start at 1, and for any player count other than Two, Three or Four, only the
            // cursor is added.
            if (Game.Settings.gState == Game.Settings.Gamestate.Campaign)
            {
                // Player units come first, then enemies, then neutral units. Where two overlap,
                // the later group is drawn on top.
                foreach (GridManagement.BaseEntity entity in map.GetPlayerEntityList().Concat(map.GetEnemyEntityList()).Concat(map.GetNeutralEntityList()))
                {
                    entityLayer.Add(entity.sprite);
                }
            }
            else if (Game.Settings.pCount == Game.Settings.PlayerCount.Four)
            {
                // Players are added in order 1 to 4, so a higher-numbered player's unit draws over
                // a lower one's at the same spot.
                foreach (GridManagement.BaseEntity entity in map.GetPlayerEntityList_Local_Multiplayer(1))
                {
                    entityLayer.Add(entity.sprite);
                }

                foreach (GridManagement.BaseEntity entity in map.GetPlayerEntityList_Local_Multiplayer(2))
                {
                    entityLayer.Add(entity.sprite);
                }

                foreach (GridManagement.BaseEntity entity in map.GetPlayerEntityList_Local_Multiplayer(3))
                {
                    entityLayer.Add(entity.sprite);
                }
                foreach (GridManagement.BaseEntity entity in map.GetPlayerEntityList_Local_Multiplayer(4))
                {
                    entityLayer.Add(entity.sprite);
                }
            }
            else if (Game.Settings.pCount == Game.Settings.PlayerCount.Three)
            {
                // With three players, lists 1 to 3 are read and list 4 is never requested. With
                // two players, only lists 1 and 2 are read.
                foreach (GridManagement.BaseEntity entity in map.GetPlayerEntityList_Local_Multiplayer(1))
                {
                    entityLayer.Add(entity.sprite);
                }

                foreach (GridManagement.BaseEntity entity in map.GetPlayerEntityList_Local_Multiplayer(2))
                {
                    entityLayer.Add(entity.sprite);
                }

                foreach (GridManagement.BaseEntity entity in map.GetPlayerEntityList_Local_Multiplayer(3))
                {
                    entityLayer.Add(entity.sprite);
                }
            }
            else if (Game.Settings.pCount == Game.Settings.PlayerCount.Two)
            {
                foreach (GridManagement.BaseEntity entity in map.GetPlayerEntityList_Local_Multiplayer(1))
                {
                    entityLayer.Add(entity.sprite);
                }

                foreach (GridManagement.BaseEntity entity in map.GetPlayerEntityList_Local_Multiplayer(2))
                {
                    entityLayer.Add(entity.sprite);
                }
            }

            // The cursor is added in every mode and last, so it covers the units. It must be a
            // Sprite, because DrawEntityLayer casts each element to Sprite.
            entityLayer.Add(Game.Cursor.cursor);
        }
        /// <summary>
        /// Queues a sprite for the current frame only. A sprite added twice is drawn twice, and a
        /// sprite added to two layers is drawn on both.
        /// </summary>
        public void AddToLayer(Sprite toAdd, DrawLayer layer)
        {
            switch (layer)
            {
                // Every enum member has its own case, so this catches only integers cast to
                // DrawLayer outside its range. Such items are dropped without error.
                default: break;
                case DrawLayer.Layer_0: layer0_sprite.Add(toAdd); break;
                case DrawLayer.Layer_1: layer1_sprite.Add(toAdd); break;
                case DrawLayer.Layer_2: layer2_sprite.Add(toAdd); break;
                case DrawLayer.Layer_3: layer3_sprite.Add(toAdd); break;
                case DrawLayer.Layer_4: layer4_sprite.Add(toAdd); break;
                case DrawLayer.Layer_5: layer5_sprite.Add(toAdd); break;
                case DrawLayer.Layer_6: layer6_sprite.Add(toAdd); break;
                case DrawLayer.Layer_7: layer7_sprite.Add(toAdd); break;
                case DrawLayer.Layer_8: layer8_sprite.Add(toAdd); break;
                case DrawLayer.Layer_9: layer9_sprite.Add(toAdd); break;
                case DrawLayer.Layer_Feedback: layerFeedback_sprite.Add(toAdd); break;
                case DrawLayer.Layer_Transition: layerTransition_sprite.Add(toAdd); break;
            }
        }

        /// <summary>
        /// Text counterpart of the sprite overload, with the same one-frame lifetime and the same
        /// handling of out-of-range layers.
        /// </summary>
        public void AddToLayer(Text toAdd, DrawLayer layer)
        {
            switch (layer)
            {
                default: break;
                case DrawLayer.Layer_0: layer0_text.Add(toAdd); break;
                case DrawLayer.Layer_1: layer1_text.Add(toAdd); break;
                case DrawLayer.Layer_2: layer2_text.Add(toAdd); break;
                case DrawLayer.Layer_3: layer3_text.Add(toAdd); break;
                case DrawLayer.Layer_4: layer4_text.Add(toAdd); break;
                case DrawLayer.Layer_5: layer5_text.Add(toAdd); break;
                case DrawLayer.Layer_6: layer6_text.Add(toAdd); break;
                case DrawLayer.Layer_7: layer7_text.Add(toAdd); break;
                case DrawLayer.Layer_8: layer8_text.Add(toAdd); break;
                case DrawLayer.Layer_9: layer9_text.Add(toAdd); break;
                case DrawLayer.Layer_Feedback: layerFeedback_text.Add(toAdd); break;
                case DrawLayer.Layer_Transition: layerTransition_text.Add(toAdd); break;
            }
        }

        /// <summary>
        /// Searches only the numbered queues Layer_0 to Layer_9, so a sprite queued on Feedback or
        /// Transition stays there. Because the queues are emptied after every Draw, removal only
        /// matters within the frame in which the sprite was added.
        /// </summary>
        public void RemoveFromLayer(Sprite toRemove)
        {
            // ArrayList.Remove takes out only the first match, so a sprite queued twice on one
            // layer stays queued once.
            if (layer0_sprite.Contains(toRemove))
            {
                layer0_sprite.Remove(toRemove);
            }
            if (layer1_sprite.Contains(toRemove))
            {
                layer1_sprite.Remove(toRemove);
            }
            if (layer2_sprite.Contains(toRemove))
            {
                layer2_sprite.Remove(toRemove);
            }
            if (layer3_sprite.Contains(toRemove))
            {
                layer3_sprite.Remove(toRemove);
            }
            if (layer4_sprite.Contains(toRemove))
            {
                layer4_sprite.Remove(toRemove);
            }
            if (layer5_sprite.Contains(toRemove))
            {
                layer5_sprite.Remove(toRemove);
            }
            if (layer6_sprite.Contains(toRemove))
            {
                layer6_sprite.Remove(toRemove);
            }
            if (layer7_sprite.Contains(toRemove))
            {
                layer7_sprite.Remove(toRemove);
            }
            if (layer8_sprite.Contains(toRemove))
            {
                layer8_sprite.Remove(toRemove);
            }
            if (layer9_sprite.Contains(toRemove))
            {
                layer9_sprite.Remove(toRemove);
            }
        }

        /// <summary>
        /// Same search over the ten numbered text queues. Feedback and transition texts stay
        /// queued.
        /// </summary>
        public void RemoveFromLayer(Text toRemove)
        {
            if (layer0_text.Contains(toRemove))
            {
                layer0_text.Remove(toRemove);
            }
            if (layer1_text.Contains(toRemove))
            {
                layer1_text.Remove(toRemove);
            }
            if (layer2_text.Contains(toRemove))
            {
                layer2_text.Remove(toRemove);
            }
            if (layer3_text.Contains(toRemove))
            {
                layer3_text.Remove(toRemove);
            }
            if (layer4_text.Contains(toRemove))
            {
                layer4_text.Remove(toRemove);
            }
            if (layer5_text.Contains(toRemove))
            {
                layer5_text.Remove(toRemove);
            }
            if (layer6_text.Contains(toRemove))
            {
                layer6_text.Remove(toRemove);
            }
            if (layer7_text.Contains(toRemove))
            {
                layer7_text.Remove(toRemove);
            }
            if (layer8_text.Contains(toRemove))
            {
                layer8_text.Remove(toRemove);
            }
            if (layer9_text.Contains(toRemove))
            {
                layer9_text.Remove(toRemove);
            }
        }

        #endregion

        #region Drawing

        /// <summary>
        /// Each step covers what came before. For example, a sprite on Layer_9 is still hidden by a
        /// unit standing at the same spot, because the entity layer comes after it, while anything
        /// on Layer_Feedback covers both.
        /// </summary>
        public void Draw()
        {
            DrawTileLayer();
            DrawEntityTileLayer();
            DrawLayer0();
            DrawLayer1();
            DrawLayer2();
            DrawLayer3();
            DrawLayer4();
            DrawLayer5();
            DrawLayer6();
            DrawLayer7();
            DrawLayer8();
            DrawLayer9();
            DrawEntityLayer();
            DrawFeedbackLayer();
            DrawTransitionLayer();
            // Must stay last. Resetting earlier would discard queued items before they are drawn,
            // and skipping it would let entityLayer gain another copy of every unit each frame.
            ResetLayers();
        }

        /// <summary>
        /// Tiles are drawn in the order of the map's list, and GridMap.grid is drawn over all of
        /// them. Each element must be a BaseTile, or the foreach cast throws.
        /// </summary>
        void DrawTileLayer()
        {
            GetTileLayer();
            foreach (GridManagement.BaseTile baseTile in tileLayer)
            {
                gameLoop.Window.Draw(baseTile.sprite);
            }
            
            gameLoop.Window.Draw(GridMap.grid);
            
        }
        /// <summary>
        /// Shows the selected unit's movable, attackable and pickable positions as overlay tiles
        /// above the map but below every queued layer. Nothing is drawn when no unit is selected,
        /// and each of the three lists may be null independently.
        /// </summary>
        void DrawEntityTileLayer()
        {
                if(Game.Cursor.selectedEntity != null)
                {
                    GridManagement.BaseEntity ent = Game.Cursor.selectedEntity;
                    if (ent.movableTileList != null)
                    {
                        foreach (Vector2f pos in ent.movableTileList)
                        {
                            // A new sprite is built for every position each frame, so a unit with
                            // 6 move positions and 2 attack positions costs 8 sprites per frame.
                            // The indexer throws if MoveTile was never loaded, so it must be
                            // registered before such a unit is selected.
                            Sprite buffer = new Sprite(AssetManager.Instance.textureDict[TextureKey.MoveTile]);
                            buffer.Position = pos;
                            gameLoop.Window.Draw(buffer);
                        }
                    }
                    if (ent.attackableTileList != null)
                    {
                        foreach (Vector2f pos in ent.attackableTileList)
                        {
                            Sprite buffer = new Sprite(AssetManager.Instance.textureDict[TextureKey.AttackTile]);
                            buffer.Position = pos;
                            gameLoop.Window.Draw(buffer);
                        }
                    }

                    // Pick-up overlays come last of the three, so at a position that appears in
                    // more than one list, the pick-up tile shows on top.
                    if (ent.pickableTileList != null)
                    {
                        foreach (Vector2f pos in ent.pickableTileList)
                        {
                            Sprite buffer = new Sprite(AssetManager.Instance.textureDict[TextureKey.PickUpTile]);
                            buffer.Position = pos;
                            gameLoop.Window.Draw(buffer);
                        }
                    }
                }
        }

        /// <summary>
        /// Elements are cast to Sprite, so an entity whose sprite field holds another type throws
        /// here.
        /// </summary>
        void DrawEntityLayer()
        {
            GetEntityLayer();
            
            foreach (Sprite entitySprite in entityLayer)
            {
                gameLoop.Window.Draw(entitySprite);
            }

        }

        /// <summary>
        /// Drawn after the units, so feedback covers the board. Sprites are drawn first, then
        /// texts, as in the numbered layers.
        /// </summary>
        void DrawFeedbackLayer()
        {
            if(layerFeedback_sprite != null)
            {
                foreach (Sprite spriteFeedback in layerFeedback_sprite)
                {
                    gameLoop.Window.Draw(spriteFeedback);
                }
            }
            if(layerFeedback_text != null)
            {
                foreach (Text textFeedback in layerFeedback_text)
                {
                    gameLoop.Window.Draw(textFeedback);
                }
            }
        }

        /// <summary>
        /// The final drawing step of the frame, so transition sprites and texts cover everything
        /// else, including feedback.
        /// </summary>
        void DrawTransitionLayer()
        {
            if(layerTransition_sprite != null)
            {
                foreach (Sprite spriteTrans in layerTransition_sprite)
                {
                    gameLoop.Window.Draw(spriteTrans);
                }
            }
            if(layerTransition_text != null)
            {
                foreach (Text textTrans in layerTransition_text)
                {
                    gameLoop.Window.Draw(textTrans);
                }
            }
        }

        #region Layer0
        /// <summary>
        /// Layer 0 is the lowest queued layer. Its sprites are drawn before its texts, so a text on
        /// Layer_0 covers a sprite on Layer_0 but not a sprite on Layer_1.
        /// </summary>
        void DrawLayer0()
        {
            // The lists are null only before Init. After Init, ResetLayers always leaves them set.
            if (layer0_sprite != null)
            {
                foreach (Sprite layer0Sprite in layer0_sprite)
                {
                    gameLoop.Window.Draw(layer0Sprite);
                }
            }
            if (layer0_text != null)
            {
                foreach (Text layer0Text in layer0_text)
                {
                    gameLoop.Window.Draw(layer0Text);
                }
            }
        }
        #endregion
        #region Layer1
        /// <summary>
        /// Drawn over layer 0 and under layer 2, with sprites first and texts second.
        /// </summary>
        void DrawLayer1()
        {
            if (layer1_sprite != null)
            {
                foreach (Sprite layer1Sprite in layer1_sprite)
                {
                    gameLoop.Window.Draw(layer1Sprite);
                }
            }
            if (layer1_text != null)
            {
                foreach (Text layer1Text in layer1_text)
                {
                    gameLoop.Window.Draw(layer1Text);
                }
            }
        }

        #endregion
        #region Layer2
        /// <summary>
        /// Drawn over layer 1 and under layer 3, with sprites first and texts second.
        /// </summary>
        void DrawLayer2()
        {
            if (layer2_sprite != null)
            {
                foreach (Sprite layer2Sprite in layer2_sprite)
                {
                    gameLoop.Window.Draw(layer2Sprite);
                }
            }
            if (layer2_text != null)
            {
                foreach (Text layer2Text in layer2_text)
                {
                    gameLoop.Window.Draw(layer2Text);
                }
            }
        }
        #endregion
        #region Layer3
        /// <summary>
        /// Drawn over layer 2 and under layer 4, with sprites first and texts second.
        /// </summary>
        void DrawLayer3()
        {
            if (layer3_sprite != null)
            {
                foreach (Sprite layer3Sprite in layer3_sprite)
                {
                    gameLoop.Window.Draw(layer3Sprite);
                }
            }
            if (layer3_text != null)
            {
                foreach (Text layer3Text in layer3_text)
                {
                    gameLoop.Window.Draw(layer3Text);
                }
            }
        }
        #endregion
        #region Layer4
        /// <summary>
        /// Drawn over layer 3 and under layer 5, with sprites first and texts second.
        /// </summary>
        void DrawLayer4()
        {
            if (layer4_sprite != null)
            {
                foreach (Sprite layer4Sprite in layer4_sprite)
                {
                    gameLoop.Window.Draw(layer4Sprite);
                }
            }
            if (layer4_text != null)
            {
                foreach (Text layer4Text in layer4_text)
                {
                    gameLoop.Window.Draw(layer4Text);
                }
            }
        }
        #endregion
        #region Layer5
        /// <summary>
        /// Drawn over layer 4 and under layer 6, with sprites first and texts second.
        /// </summary>
        void DrawLayer5()
        {
            if (layer5_sprite != null)
            {
                foreach (Sprite layer5Sprite in layer5_sprite)
                {
                    gameLoop.Window.Draw(layer5Sprite);
                }
            }
            if (layer5_text != null)
            {
                foreach (Text layer5Text in layer5_text)
                {
                    gameLoop.Window.Draw(layer5Text);
                }
            }
        }
        #endregion
        #region Layer6
        /// <summary>
        /// Drawn over layer 5 and under layer 7, with sprites first and texts second.
        /// </summary>
        void DrawLayer6()
        {
            if (layer6_sprite != null)
            {
                foreach (Sprite layer6Sprite in layer6_sprite)
                {
                    gameLoop.Window.Draw(layer6Sprite);
                }
            }
            if (layer6_text != null)
            {
                foreach (Text layer6Text in layer6_text)
                {
                    gameLoop.Window.Draw(layer6Text);
                }
            }
        }
        #endregion
        #region Layer7
        /// <summary>
        /// Drawn over layer 6 and under layer 8, with sprites first and texts second.
        /// </summary>
        void DrawLayer7()
        {
            if (layer7_sprite != null)
            {
                foreach (Sprite layer7Sprite in layer7_sprite)
                {
                    gameLoop.Window.Draw(layer7Sprite);
                }
            }
            if (layer7_text != null)
            {
                foreach (Text layer7Text in layer7_text)
                {
                    gameLoop.Window.Draw(layer7Text);
                }
            }
        }
        #endregion
        #region Layer8
        /// <summary>
        /// Drawn over layer 7 and under layer 9, with sprites first and texts second.
        /// </summary>
        void DrawLayer8()
        {
            if (layer8_sprite != null)
            {
                foreach (Sprite layer8Sprite in layer8_sprite)
                {
                    gameLoop.Window.Draw(layer8Sprite);
                }
            }
            if (layer8_text != null)
            {
                foreach (Text layer8Text in layer8_text)
                {
                    gameLoop.Window.Draw(layer8Text);
                }
            }
        }
        #endregion
        #region Layer9
        /// <summary>
        /// The highest numbered layer, still drawn before the units, so a unit sprite covers layer
        /// 9 content at the same position.
        /// </summary>
        void DrawLayer9()
        {
            if (layer9_sprite != null)
            {
                foreach (Sprite layer9Sprite in layer9_sprite)
                {
                    gameLoop.Window.Draw(layer9Sprite);
                }
            }
            if (layer9_text != null)
            {
                foreach (Text layer9Text in layer9_text)
                {
                    gameLoop.Window.Draw(layer9Text);
                }
            }
        }

        #endregion

        #endregion


        #endregion


    }
}
