/*
 * Gives lazily created shared access to the AI map system through Instance. UpdateWithPathfinding
 * passes a pathfinding tile list to the HeatMap chosen by heatMapIndex.
 */
using System.Collections.Generic;
using MMP1_Projekt.Core.GeneralSystems;
using MMP1_Projekt.Core.GridManagement;
using SFML.Graphics;
using SFML.System;

namespace MMP1_Projekt.Core.AI
{
    class DataMapManager
    {
        private static DataMapManager instance;

        public static DataMapManager Instance
        {
            get
            {
                // The instance is built on first access, and later reads return that same object.
                if(instance == null)
                {
                    instance = new DataMapManager();
                }
                return instance;
            }
        }

        public void Init(RenderWindow render, GridMap map)
        {
        }


        //Heat Map
        private List<HeatMap> heatMapList;
        /// <summary>
        /// Chooses which entry of heatMapList receives pathfinding updates, starting with the
        /// first.
        /// </summary>
        private int heatMapIndex = 0;
        public void CreateHeatMap()
        {
        }


        //Influence Map
        public void CreateInfluenceMap()
        {
        }


        //Threat Map
        public void CreateThreatMap()
        {
        }


        public void UpdateWithPathfinding(List<BaseTile> tileList)
        {
            // Relies on heatMapList being populated with at least heatMapIndex + 1 entries before
            // this call.
            heatMapList[heatMapIndex].HeatUp(tileList);
        }
        public void UpdateWithTurnManager()
        {
        }



        public void Draw()
        {
        }
    }
}
