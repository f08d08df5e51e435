/*
 * Handles a player stealing an item from an enemy. The chosen item comes from the floor's
 * available items when that list has any entries, otherwise from the item data lookup shown, with
 * an item-code search if that lookup returns null. Items whose fitting type contains money, arrow
 * or scale are never added, and neither is any item when the bag has no free number. Any such
 * case, or a missing item, queues a failure message instead.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using static ExcelItems;
using System;
using RogueLib.COMMAND;
using RogueLib.PLAYER;
namespace RogueLib.Specials
{
    [SpecialID("steal_item")]
    class StealItem:Special
    {
        public StealItem()
        {

        }

        public override void ShowEffect()
        {
            // The smoke starts 0.5 seconds later, while Delay is set to 0.4 right away.
            MonoSingleton<GameEffectCreator>.instance.Delay(0.5f, ()=> {
                SpecialUtil.TestEffect(Scope,"56_EffectSmoke",-1, "23_EffectFloorFlash");
                SoundManager.PlaySE("trapPitfall");
            });
            Delay = 0.4f;
        }

        public override void EffectToCharacter(CharacterData target)
        {
            if (target.IsProtected("STEALITEM")) return;
            // Only a player stealing from an enemy does anything; all other pairings return
            // silently.
            if (fromCharacter.Type== CharacterType.Player && target.Type == CharacterType.Enemy)
            {
                PlayerClass player = fromCharacter as PlayerClass;
                Item item=ExcelDataManager.Instance.GetItemData(24);
                if (MapManager.Instance.floorAvailableItems.Count > 0)
                {
                    item = MapManager.Instance.floorAvailableItems[RogueDataManager.Random.RangeInt(0, MapManager.Instance.floorAvailableItems.Count)];
                }
                if (item == null)
                    item = ExcelDataManager.Instance.excelItems.list.FirstOrDefault(i => i.itemCode == "I05");

                if (item != null)
                {
                    int no = 0;

                    if (!item.fittingType.Contains("money") && !item.fittingType.Contains("arrow") && !item.fittingType.Contains("scale"))
                    {
                        // A return value of 0 means no bag number is free, and that case drops
                        // through to the failure message.
                        no = PlayerManager.Instance.findNewItemNoForBag();
                        if (no != 0)
                        {
                            BAG bag = new BAG();
                            bag.Reset();
                            bag.itemNo = no;
                            bag.excelId = item.id;
                            bag.durability = item.durability;
                            // Stackable items start with a count of 1 and all others with 0. Each
                            // new item is marked as judged.
                            if (item.margeCount > 0) bag.stackCount = 1;
                            else bag.stackCount = 0;
                            bag.isJudgeBit = 1;

                            PlayerManager.Instance.addInventory(bag);
                            string itemName = ExcelDataManager.Instance.GetItemName(item.id);

                            var d = new COMMAND.DATA("P79", "{\"0\":\"" + itemName + "\"}");
                            d.itemNo = no;
                            d.FromDirection(player.position, player.direction);
                            Helper.Add(d);
                            // Returning here keeps a successful steal from reaching the failure
                            // message below.
                            return;
                        }
                    }
                }
                SpecialUtil.ShowMessage("P142");
            }

        }
    }
}
