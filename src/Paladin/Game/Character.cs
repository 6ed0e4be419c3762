/*
 * Gathers a player's state: counters, an attribute table, two three-part item packs and a head
 * image downloaded on demand. The constructor runs init, so the attribute object and both packs
 * exist right after construction. The head image is fetched by a coroutine that getHeadTexture
 * starts, and the player row becomes a troop item through ItemPlayer.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

namespace Paladin.Game
{
    public class Character
    {
        public string _head_url;
        public Texture2D _head;


        public ItemPlayer _itemPlayer;

        public int _team_position = 2;
        public string _team;
        public int _level_exp;
        public int _current_exp= 0;
        public int _next_exp;
        public int _goods= 0;
        public int _energy= 0;
        public int _toycoin= 0;
        public PlayerAttribute current_attribute;
        public PlayerPacks current_packs;
        public PlayerPacks back_packs;
        
        public Character(int[] current_packs_num, int[] back_packs_num)
        {
            init(current_packs_num,back_packs_num);
        }
        /// <summary>
        /// Each array gives the equipment, skill and style capacities in that order and needs at
        /// least three entries, because PlayerPacks reads indices 0 to 2; calling init again
        /// replaces all three objects.
        /// </summary>
        public void init(int[] current_packs_num, int[] back_packs_num)
        {
            current_attribute=new PlayerAttribute();
            current_packs=new PlayerPacks(current_packs_num);
            back_packs=new PlayerPacks(back_packs_num);
        }
        /// <summary>
        /// Downloads only when no texture is held and a URL is set; otherwise the coroutine ends at
        /// once.
        /// </summary>
        public IEnumerator setHeadTexture()
        {
            if(!_head && _head_url!=null)
            {
                WWW www = new WWW (_head_url);
                yield return www;
                _head = www.texture;
                if (Debug.isDebugBuild) Debug.Log("getHeadTexture():" + _head);
            }
        }
        public Texture2D getHeadTexture()
        {
            if(!_head && _head_url!=null)
            {
                // The download runs on the global object; the texture is there once it ends.
                ConstInstance.instance.StartCoroutine(setHeadTexture());
            }
            return _head;
        }
        /// <summary>
        /// Only the first call takes effect; while an ItemPlayer is held, later rows are ignored.
        /// </summary>
        public void setItemPlayer(string[] data)
        {
            if (_itemPlayer == null)
            {
                _itemPlayer = new ItemPlayer ();
                _itemPlayer.setdata (data);
            }
        }
        public ItemTroop getItemTroop ()
        {
            if (_itemPlayer != null)
            {
                return _itemPlayer.getItemTroop ();
            }
            return null;
        }
        public void reset()
        {

        }
        public void setAttribute(string[][] data)
        {
            current_attribute.setdata(data);
        }
        public PlayerAttribute getAttribute()
        {
            return current_attribute;
        }
    }
}
