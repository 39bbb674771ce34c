/*
 * Models one unit on the grid map: its owner, stats, sprite, grid position and the per-turn flags
 * for moving, attacking and defending. Selecting a unit fills lists of tile positions
 * (Selected_Moving, Selected_Attacking, Selected_Picking) by expanding neighbour tiles from its
 * own tile and pricing each one through Pathfinding, and Deselect empties them. Damage, death,
 * carrying another unit and the Raise methods change the unit and report to the shared
 * BaseGame.map and EvolutionPointManager. Evolve only checks whether the current player can pay
 * evolutionCost, while each Raise call spends it. After any change to gridPosition, UpdatePosition
 * must be called to move the sprite.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using MMP1_Projekt.Core.GeneralSystems;
using MMP1_Projekt.Game;
using SFML.Graphics;
using SFML.System;

namespace MMP1_Projekt.Core.GridManagement
{
    class BaseEntity
    {
        /// <summary>
        /// Player, Enemy and Neutral are the owners GridMap filters on in the campaign list, and
        /// Player1 to Player4 are the owners it filters on in the local multiplayer list; Death
        /// reacts only to Player1 to Player4.
        /// </summary>
        public enum Owner
        {
            Player,
            Enemy,
            Neutral,
            Player1,
            Player2,
            Player3,
            Player4
        }

        //variables
        public Owner isOwnedBy;

        /// <summary>
        /// The constructor always overwrites this default with its range argument.
        /// </summary>
        public int attackDistance = 1;
        /// <summary>
        /// Movement points left this turn; Moved subtracts from it, and it is refilled from
        /// maxMoveDistance only at construction or in RaiseMovementDistance.
        /// </summary>
        public int moveDistance;
        public int maxMoveDistance;
        public float dmg = 5;

        public float maxHealth;
        public float currentHealth;
        public string description;

        public Vector2f gridPosition;

        public TextureKey texture;
        public Sprite sprite;

        public float defense;
        public float dodgeChance;
        public float criticalHitChance;

        //<summary>
        //Multipliers
        //</summary>

        public float defenseMultiplier = 1;
        public float critMultiplier = 1.1f;

        //for normal units
        //enemy and player hp to win as a clue how good they should be
        public int evolutionCost = 10;

        /// <summary>
        /// Upper limits for the Raise methods; reaching a cap clamps the stat and sets the matching
        /// fullyEvolved flag.
        /// </summary>
        public float healthCap = 20.0f;
        public float dmgCap = 5;
        public int mRangeCap = 5;
        public int aRangeCap = 5;
        public int defenseCap = 2;

        /// <summary>
        /// Set by Selected_Defend so that ResetDefend undoes the doubled defence only once.
        /// </summary>
        public bool defended;

        /// <summary>
        /// texture and gridPosition are assigned before LoadContent, because it builds the sprite
        /// from the texture and places it at gridPosition; moveDistance starts full at
        /// maxMoveDistance.
        /// </summary>
        public BaseEntity(Owner owner, float health, int damage, int distance, int range, TextureKey tex, Vector2f pos, string desc = "Test")
        {
            isOwnedBy = owner;
            maxHealth = health;
            currentHealth = maxHealth;
            dmg = damage;
            maxMoveDistance = distance;
            attackDistance = range;
            moveDistance = maxMoveDistance;

            gridPosition = pos;

            description = desc;

            texture = tex;

            LoadContent();
        }

        //<summary>
        //Calculate Column/ XPosition
        //</summary>
        public int xPos
        {
            get
            {
                return WorldPosition.CalculateXCoordinates(gridPosition);
            }
        }

        //<summary>
        //Calculate Row/ YPosition
        //</summary>
        public int yPos
        {
            get
            {
                return WorldPosition.CalculateYCoordinates(gridPosition);
            }
        }

        public bool showMoving = false;

        /// <summary>
        /// These lists hold tile gridPosition values rather than tiles, and Contains compares the
        /// boxed positions by value.
        /// </summary>
        public ArrayList movableTileList;
        public ArrayList attackableTileList;

        //pickup and place
        public ArrayList pickableTileList;

        public bool pickedUp = false;

        /// <summary>
        /// Unit being carried; it stays here while carried and goes back onto the map through
        /// PlaceEntity or Death.
        /// </summary>
        public BaseEntity pickedUpEntity;

        public bool usedUpMove = false;
        public bool usedUpAttack = false;

        /// <summary>
        /// Evolve checks only the health, damage, move range and attack range flags.
        /// </summary>
        public bool fullyEvolvedHealth = false;
        public bool fullyEvolvedDmg = false;
        public bool fullyEvolvedMRange = false;
        public bool fullyEvolvedARange = false;
        public bool fullyEvolvedDefense = false;

        private void LoadContent()
        {
            // Looks up the texture by key, so the key must already be in AssetManager's
            // dictionary.
            sprite = new Sprite(AssetManager.Instance.textureDict[texture]);
            UpdatePosition();
        }

        public void EntityDamaged(float dmg)
        {
            // Health is not clamped at zero. For example, 3 health minus 5 damage gives -2, and
            // Death runs.
            currentHealth -= dmg;

            //Death
            if (currentHealth <= 0)
            {
                Death();
            }
        }

        public void EntityAttacked()
        {
            // Attacking ends the unit's turn: both flags are set and the remaining movement is
            // zeroed. The sprite is greyed to 125,125,125 to show this.
            usedUpMove = true;
            usedUpAttack = true;
            moveDistance = 0;

            sprite.Color = new Color(125, 125, 125);
        }

        public void EntityHealed(float heal)
        {
            currentHealth += heal;

            // Healing is capped. For example, 18 health plus 5 with a maxHealth of 20 gives 23,
            // which is clamped to 20.
            if (currentHealth > maxHealth)
            {
                currentHealth = maxHealth;
            }
        }

        public void Death()
        {
            // The unit is removed first, so the per-player count checked below no longer includes
            // it.
            BaseGame.map.RemoveEntity(this);

            // The assignment sets pickedUp to whether a unit is being carried. If one is, it is
            // dropped on this unit's tile, its sprite is moved, and it is added back to the map.
            if (pickedUp = pickedUpEntity != null)
            {
                pickedUpEntity.gridPosition = gridPosition;
                pickedUpEntity.UpdatePosition();
                BaseGame.map.AddEntity(pickedUpEntity);
                pickedUpEntity = null;
                pickedUp = false;
            }

            // Points for a defeated unit are dealt for every death, whoever the owner.
            EvolutionPointManager.Instance.DealPointsEntityDefeated();

            switch (isOwnedBy)
            {
                default:
                    break;
                case Owner.Player1:
                    // A player is marked as gone, and points for a defeated player are dealt, only
                    // when this was that player's last unit on the multiplayer list.
                    if (BaseGame.map.GetPlayerEntityList_Local_Multiplayer(1).Count <= 0)
                    {
                        //game lost
                        EvolutionPointManager.Instance.player1Exists = false;
                        EvolutionPointManager.Instance.DealPointsPlayerDefeated();

                        break;
                    }
                    break;
                case Owner.Player2:
                    if (BaseGame.map.GetPlayerEntityList_Local_Multiplayer(2).Count <= 0)
                    {
                        //game lost
                        EvolutionPointManager.Instance.player2Exists = false;
                        EvolutionPointManager.Instance.DealPointsPlayerDefeated();

                        break;
                    }
                    break;
                case Owner.Player3:
                    if (BaseGame.map.GetPlayerEntityList_Local_Multiplayer(3).Count <= 0)
                    {
                        //game lost
                        EvolutionPointManager.Instance.player3Exists = false;
                        EvolutionPointManager.Instance.DealPointsPlayerDefeated();

                        break;
                    }
                    break;
                case Owner.Player4:
                    if (BaseGame.map.GetPlayerEntityList_Local_Multiplayer(4).Count <= 0)
                    {
                        //game lost
                        EvolutionPointManager.Instance.player4Exists = false;
                        EvolutionPointManager.Instance.DealPointsPlayerDefeated();

                        break;
                    }
                    break;
            }
        }

        //updates the Sprite position to correct gridposition but does not update anyrow and columns
        public void UpdatePosition()
        {
            // Only the sprite follows gridPosition. xPos and yPos are always derived from
            // gridPosition on read, so they need no update.
            sprite.Position = gridPosition;
        }

        public void Selected_Moving()
        {
            // Fresh lists replace the previous selection's results.
            movableTileList = new ArrayList();
            attackableTileList = new ArrayList();

            //use this tile to start path finding
            BaseTile startTile = BaseGame.map.GetTile(WorldPosition.worldPos[xPos, yPos]);

            //store tiles which are to process
            List<BaseTile> openList = new List<BaseTile>() { startTile };
            //store tiles which are processed
            List<BaseTile> closedList = new List<BaseTile>();

            //reset cost
            BaseGame.map.ResetTileCost();

            // A flood fill from the unit's tile. Each tile taken from the open list has its
            // neighbours sorted by the cost of a path from the unit. Blocked or occupied
            // neighbours become attack targets if the path cost without moving is within
            // moveDistance + attackDistance, and they are closed without being expanded. Free
            // neighbours within moveDistance become movable. Free neighbours beyond that, but
            // within moveDistance + attackDistance, become attackable. Both of these kinds are
            // expanded further. Neighbours beyond both limits are neither listed nor closed.
            while (openList.Count > 0)
            {
                //new variable for current node
                BaseTile currentTile = GetLowestFCostTile(openList);
                //remove current from openlist to prevent endless loop
                openList.Remove(currentTile);
                //add to closed list
                closedList.Add(currentTile);

                //work the neighbourtiles after the current tile aka next taile
                foreach (var neighbourTile in currentTile.GetNeighbourList())
                {
                    //if neighbourtile is already in closedlist then it is already processed and can be skipped aka ignored
                    if (closedList.Contains(neighbourTile)) continue;

                    //check if tile is walkable and not too far from the current position

                    //check for collider
                    if (neighbourTile.isWalkable == false)
                    {
                        // The false argument prices the path with moving off, as an attack reach
                        // rather than a walk.
                        if (!attackableTileList.Contains(neighbourTile.gridPosition) &&
                            CalculatePathCost(xPos, yPos, neighbourTile.xPos, neighbourTile.yPos, false) <= moveDistance + attackDistance)
                            attackableTileList.Add(neighbourTile.gridPosition);

                        closedList.Add(neighbourTile);
                        continue;
                    }
                    //check for other entities
                    else if (BaseGame.map.GetEntity(WorldPosition.worldPos[neighbourTile.xPos, neighbourTile.yPos]) != null)
                    {
                        if (!attackableTileList.Contains(neighbourTile.gridPosition) &&
                            CalculatePathCost(xPos, yPos, neighbourTile.xPos, neighbourTile.yPos, false) <= moveDistance + attackDistance)
                            attackableTileList.Add(neighbourTile.gridPosition);

                        closedList.Add(neighbourTile);
                        continue;
                    }
                    else if (CalculatePathCost(xPos, yPos, neighbourTile.xPos, neighbourTile.yPos) <= moveDistance)
                    {
                        //walkable tile

                        if (!movableTileList.Contains(neighbourTile.gridPosition))
                            movableTileList.Add(neighbourTile.gridPosition);

                        // Only tiles that can be reached are expanded, so the search stops at the
                        // edge of the combined move and attack range.
                        if (!openList.Contains(neighbourTile))
                            openList.Add(neighbourTile);

                        continue;
                    }
                    else if (CalculatePathCost(xPos, yPos, neighbourTile.xPos, neighbourTile.yPos, false) <= moveDistance + attackDistance)
                    {
                        //attackable tile
                        if (!attackableTileList.Contains(neighbourTile.gridPosition))
                            attackableTileList.Add(neighbourTile.gridPosition);

                        if (!openList.Contains(neighbourTile))
                            openList.Add(neighbourTile);
                    }
                }

            }
        }

        /// <summary>
        /// Uses the same flood fill as Selected_Moving, but it ignores walkability and occupants
        /// and keeps every tile whose attack-mode path cost is at most attackDistance. For example,
        /// with attackDistance 1 and four-way movement, the cost-1 neighbours are listed and
        /// expanded; their own neighbours are listed only if their path cost is also 1.
        /// </summary>
        public void Selected_Attacking()
        {
            attackableTileList = new ArrayList();

            //use this tile to start path finding
            BaseTile startTile = BaseGame.map.GetTile(WorldPosition.worldPos[xPos, yPos]);

            //store tiles which are to process
            List<BaseTile> openList = new List<BaseTile>() { startTile };
            //store tiles which are processed
            List<BaseTile> closedList = new List<BaseTile>();

            //reset cost
            BaseGame.map.ResetTileCost();

            while (openList.Count > 0)
            {
                //new variable for current node
                BaseTile currentTile = GetLowestFCostTile(openList);
                //remove current from openlist to prevent endless loop
                openList.Remove(currentTile);
                //add to closed list
                closedList.Add(currentTile);

                //work the neighbourtiles after the current tile aka next taile
                foreach (var neighbourTile in currentTile.GetNeighbourList())
                {
                    //if neighbourtile is already in closedlist then it is already processed and can be skipped aka ignored
                    if (closedList.Contains(neighbourTile)) continue;

                    //check if tile is walkable and not too far from the current position
                    if (CalculatePathCost(xPos, yPos, neighbourTile.xPos, neighbourTile.yPos, false) <= attackDistance)
                    {
                        //just attackable Tiles

                        if (!attackableTileList.Contains(neighbourTile.gridPosition))
                            attackableTileList.Add(neighbourTile.gridPosition);

                        // Tiles in range are expanded so that the fill can spread outward, one
                        // ring at a time.
                        if (!openList.Contains(neighbourTile))
                            openList.Add(neighbourTile);
                    }
                }
            }
        }

        /// <summary>
        /// Linear scan over the open list that returns the first tile with the smallest fCost; on a
        /// tie the earlier tile wins. The list must not be empty, because index 0 is read before
        /// the loop.
        /// </summary>
        private BaseTile GetLowestFCostTile(List<BaseTile> baseTileList)
        {
            BaseTile lowestFCostTile = baseTileList[0];

            for (int i = 1; i < baseTileList.Count; i++)
            {
                if (baseTileList[i].fCost < lowestFCostTile.fCost)
                {
                    lowestFCostTile = baseTileList[i];
                }
            }

            return lowestFCostTile;
        }

        //"Hilfsmethode"
        private static int CalculatePathCost(int beforeSelectColumnPos, int beforeSelectRowPos, int columnPos, int rowPos, bool moving = true)
        {
            // Sums the walkCost of every tile that FindPath returns. For example, three tiles with
            // walkCost 1, 1 and 2 give 4. When FindPath returns null, the cost is 0.
            List<BaseTile> baseTiles = Pathfinding.Instance.FindPath(beforeSelectColumnPos, beforeSelectRowPos, columnPos, rowPos, moving);

            int totalCost = 0;

            if (baseTiles != null)
            {
                foreach (var Tile in baseTiles)
                {
                    totalCost += Tile.walkCost;
                }
            }

            return totalCost;
        }

        public void Deselect()
        {
            // Empties all three highlight lists, including the pick list that only
            // Selected_Picking fills.
            movableTileList = new ArrayList();
            attackableTileList = new ArrayList();
            pickableTileList = new ArrayList();
        }

        public void Selected_Picking()
        {
            // Every direct neighbour is pickable, under the current four- or eight-way setting,
            // whether or not a unit stands on it.
            pickableTileList = new ArrayList();

            var neighbours = BaseGame.map.GetTile(WorldPosition.worldPos[xPos, yPos]).GetNeighbourList();

            if (neighbours != null)
            {
                foreach (var neighbour in neighbours)
                {
                    if (!pickableTileList.Contains(neighbour.gridPosition))
                        pickableTileList.Add(neighbour.gridPosition);
                }
            }
        }

        /// <summary>
        /// Stores only the reference and the flag; this method does not take the carried unit off
        /// the map.
        /// </summary>
        public void PickUp(BaseEntity ent)
        {
            pickedUpEntity = ent;
            pickedUp = true;
        }

        /// <summary>
        /// pickedUpEntity must be set before this is called. The unit is placed at the given column
        /// and row of WorldPosition.worldPos, its sprite is moved, and it is added to map m. Then
        /// the carry slot is cleared.
        /// </summary>
        public void PlaceEntity(GridMap m, int column, int row)
        {
            pickedUp = false;

            pickedUpEntity.gridPosition = WorldPosition.worldPos[column, row];
            pickedUpEntity.UpdatePosition();

            m.AddEntity(pickedUpEntity);

            pickedUpEntity = null;
        }

        public void Moved(int distance)
        {
            // Movement is used up once no points are left. For example, 3 points minus a move of 3
            // leaves 0, so usedUpMove is set.
            moveDistance -= distance;

            if(moveDistance <= 0)
            {
                usedUpMove = true;
            }
        }

        public bool Evolve()
        {
            //if player has enough evolution points and this unit does not have the maximum upgrade already or is at max rn

            bool hasEnoughPoints = false;

            // Only the turns of Player1 to Player4 are checked against that player's points; any
            // other turn value leaves the result false.
            switch (TurnManager.Instance.currentTurn)
            {
                case TurnManager.Turn.Player1:
                    if (EvolutionPointManager.Instance.player1Points >= evolutionCost)
                    {
                        hasEnoughPoints = true;
                    }
                    break;
                case TurnManager.Turn.Player2:
                    if (EvolutionPointManager.Instance.player2Points >= evolutionCost)
                    {
                        hasEnoughPoints = true;
                    }
                    break;
                case TurnManager.Turn.Player3:
                    if (EvolutionPointManager.Instance.player3Points >= evolutionCost)
                    {
                        hasEnoughPoints = true;
                    }
                    break;
                case TurnManager.Turn.Player4:
                    if (EvolutionPointManager.Instance.player4Points >= evolutionCost)
                    {
                        hasEnoughPoints = true;
                    }
                    break;
            }

            // A unit with all four of these flags set cannot evolve, whatever points the player
            // has.
            if (fullyEvolvedHealth && fullyEvolvedDmg && fullyEvolvedMRange && fullyEvolvedARange)
            {
                hasEnoughPoints = false;
            }
            return hasEnoughPoints;
        }

        /// <summary>
        /// Raises both maximum and current health, and spends evolutionCost even when the raise
        /// hits the cap. For example, max 18 and current 10 raised by 5 gives 23 and 15. The max is
        /// clamped to the cap of 20, and current stays at 15.
        /// </summary>
        public void RaiseHealth(float raise = 5.0f)
        {
            maxHealth += raise;
            currentHealth += raise;

            EvolutionPointManager.Instance.SpendPoints(evolutionCost);

            if (maxHealth >= healthCap)
            {
                fullyEvolvedHealth = true;
                maxHealth = healthCap;

                if (currentHealth >= maxHealth)
                {
                    currentHealth = maxHealth;
                }
            }
        }

        public void RaiseDMG(float raise = 1)
        {
            dmg += raise;

            EvolutionPointManager.Instance.SpendPoints(evolutionCost);

            if (dmg >= dmgCap)
            {
                fullyEvolvedDmg = true;
                dmg = dmgCap;
            }
        }

        /// <summary>
        /// Raises both the movement limit and the points left this turn. If the unit had run out of
        /// movement but has not attacked, the new point gives its move back. For example, max 4, 0
        /// left and out of movement become max 5 and 1 left; 5 reaches mRangeCap, so the stat is
        /// marked fully evolved.
        /// </summary>
        public void RaiseMovementDistance(int raise = 1)
        {
            maxMoveDistance += raise;
            moveDistance += raise;

            EvolutionPointManager.Instance.SpendPoints(evolutionCost);

            if (usedUpMove && !usedUpAttack)
            {
                if (moveDistance > 0)
                {
                    usedUpMove = false;
                }
            }

            if (maxMoveDistance >= mRangeCap)
            {
                fullyEvolvedMRange = true;
                maxMoveDistance = mRangeCap;

                if (moveDistance >= maxMoveDistance)
                {
                    moveDistance = maxMoveDistance;
                }
            }
        }

        /// <summary>
        /// Spends evolutionCost each call. For example, a range of 4 raised by 1 reaches aRangeCap
        /// 5 and is marked fully evolved.
        /// </summary>
        public void RaiseAttackDistance(int raise = 1)
        {
            attackDistance += raise;

            EvolutionPointManager.Instance.SpendPoints(evolutionCost);

            if (attackDistance >= aRangeCap)
            {
                fullyEvolvedARange = true;
                attackDistance = aRangeCap;
            }
        }

        /// <summary>
        /// Each call spends evolutionCost. For example, defense 1.5 raised by 1 gives 2.5, which is
        /// clamped to defenseCap 2 and marked fully evolved.
        /// </summary>
        public void RaiseDefense(float raise = 1)
        {
            defense += raise;

            EvolutionPointManager.Instance.SpendPoints(evolutionCost);

            if (defense >= defenseCap)
            {
                fullyEvolvedDefense = true;
                defense = defenseCap;
            }
        }

        //for specific units
        public void ActivateSpecialMove()
        {

        }

        //for specific units
        public void CastBuff()
        {

        }

        //for specific units
        public void CastDebuff()
        {

        }

        /// <summary>
        /// Defending doubles defense and dodgeChance, or sets them to 1 and 0.1 when they are zero
        /// or below. It then ends the unit's turn and greys its sprite. For example, defense 1.5
        /// becomes 3.
        /// </summary>
        public void Selected_Defend()
        {
            if(defense > 0)
            {
                defense *= 2;
            }
            else
            {
                defense = 1;
            }

            if (dodgeChance > 0)
            {
                dodgeChance *= 2;
            }
            else
            {
                dodgeChance = 0.1f;
            }

            defended = true;
            usedUpAttack = true;
            usedUpMove = true;

            sprite.Color = new Color(125, 125, 125);
        }

        /// <summary>
        /// Halves the values that Selected_Defend doubled, but only if defended is set, so a second
        /// call changes nothing. Values at or below 1 and 0.1 drop to 0. For example, defense 3
        /// returns to 1.5, and defense 1, set from 0, drops back to 0.
        /// </summary>
        public void ResetDefend()
        {
            if (defended)
            {
              
                if (defense > 1)
                {
                    defense /= 2;
                }
                else
                {
                    defense = 0;
                }

                if (dodgeChance > 0.1f)
                {
                    dodgeChance /= 2;
                }
                else
                {
                    dodgeChance = 0;
                }

                defended = false;
            }
        }
    }
}
