/*
 * Sends OnCollisionEnter with Collision objects built by the test to a KeyItemsHandler, then
 * checks where each touched object lands in its KeyItems array.
 */
using UnityEngine;
using Xunit;

public class KeyItemsHandlerTests
{
    [Fact]
    public void AKeyItemTouchedWithNoFreeSlotGrowsTheArrayAndIsPickedUp()
    {
        Engine.NewScene();
        GameObject holder = Engine.Inactive("Holder");
        KeyItemsHandler handler = holder.AddComponent<KeyItemsHandler>();
        handler.KeyItems = new GameObject[2];
        holder.SetActive(true);
        GameObject[] items = { new GameObject("Key 1") { tag = "Key Item" }, new GameObject("Key 2") { tag = "Key Item" }, new GameObject("Key 3") { tag = "Key Item" } };
        Engine.Frames(1);

        // Three tagged items meet two slots. The third is expected to grow the array to three,
        // keep the order in which items were touched, and be deactivated as it is picked up.
        foreach (GameObject item in items)
        {
            holder.SendMessage("OnCollisionEnter", new Collision(item));
        }

        Assert.Equal(items, handler.KeyItems);
        Assert.False(items[2].activeSelf);
    }

    [Fact]
    public void AKeyItemGoesIntoTheFirstFreeSlotAndOtherThingsAreIgnored()
    {
        Engine.NewScene();
        GameObject holder = Engine.Inactive("Holder");
        KeyItemsHandler handler = holder.AddComponent<KeyItemsHandler>();
        GameObject kept = new GameObject("Kept");
        handler.KeyItems = new GameObject[] { kept, null, null };
        holder.SetActive(true);
        GameObject rock = new GameObject("Rock");
        GameObject key = new GameObject("Key") { tag = "Key Item" };
        Engine.Frames(1);

        // The untagged rock is ignored and stays active. The key fills slot 1, the first null, and
        // leaves the later null in place.
        holder.SendMessage("OnCollisionEnter", new Collision(rock));
        holder.SendMessage("OnCollisionEnter", new Collision(key));

        Assert.Equal(new[] { kept, key, null }, handler.KeyItems);
        Assert.False(key.activeSelf);
        Assert.True(rock.activeSelf);
    }
}
