/*
 * Holds the heat, influence and threat maps behind one lazily created instance, and keeps the map
 * each one replaced at its latest rebuild. Init must run first, because it stores the window and
 * grid that every map constructor receives, and it builds the heat and influence maps. The threat
 * map exists only after UpdateWithTurnManager. Pathfinding feeds tile lists into the heat map, and
 * Draw renders only the heat map.
 */
using System.Collections.Generic;
using SFML.Graphics;
using MMP1_Projekt.Core.GridManagement;

namespace MMP1_Projekt.Core.AI
{
    //This is both Influence- and Heatmap
    class DataMapManager
    {
        #region | Variable |
        /// <summary>
        /// Created on first access of Instance; code that calls the public constructor directly
        /// gets a separate object with its own maps.
        /// </summary>
        static DataMapManager instance;
        public static DataMapManager Instance
        {
            get 
            { 
                if (instance == null)
                {
                    instance = new DataMapManager();
                }
                return instance; 
            }
        }

        RenderWindow window;
        GridMap gMap;

        HeatMap heatMap;
        /// <summary>
        /// Only one earlier map is kept, and each rebuild overwrites it; it stays null after the
        /// first build.
        /// </summary>
        HeatMap oldHeatMap;

        InfluenceMap influenceMap;
        InfluenceMap oldInfluenceMap;

        ThreatMap threatMap;
        ThreatMap oldThreatMap;
        #endregion

        // ########## PUBLIC ##########

        #region | Constructor |
        public DataMapManager()
        {

        }
        #endregion

        #region | Method |

        //--------------------------------------------------------------
        public void Init(RenderWindow render, GridMap map)
        {
            window = render;
            gMap = map;

            //Init Heatmap with 17 * 13
            CreateHeatMap();

            //Init InfluenceMap with 17 * 13
            CreateInfluenceMap();
        }

        //--------------------------------------------------------------
        //Create the Heatmap!
        public void CreateHeatMap()
        {
            if (heatMap != null)
                oldHeatMap = heatMap;

            // Uses the same 17 by 13 and 48 arguments as the other two maps.
            heatMap = new HeatMap(window, 17, 13, 48);
        }

        //Create the InfluenceMap!
        public void CreateInfluenceMap()
        {
            if (influenceMap != null)
                oldInfluenceMap = influenceMap;

            influenceMap = new InfluenceMap(window, gMap, 17, 13, 48);
        }

        //Create the ThreatMap!
        public void CreateThreatMap()
        {
            if (threatMap != null)
                oldThreatMap = threatMap;

            threatMap = new ThreatMap(window, gMap, 17, 13, 48);

        }

        //--------------------------------------------------------------
        //Update the heat values, called by the pathfinding
        public void UpdateWithPathfinding(List<BaseTile> tileList)
        {
            // Needs Init to have run first, because heatMap is first assigned there.
            heatMap.HeatUp(tileList);
        }

        public void UpdateWithTurnManager()
        {
            // Both maps are replaced by new objects rather than updated, so the previous ones
            // remain only in the old fields.
            CreateInfluenceMap();
            CreateThreatMap();
        }

        //--------------------------------------------------------------
        public void Draw()
        {
            heatMap.DrawDebug();
        }
        #endregion
    }
}
