/*
 * Tests gathering from scene nodes. A matching tool adds a stack to Inventory.Instance, shows a
 * short-lived label in the GUIMaster gathering content, and after enough gathers destroys the node
 * and spawns an effect at its position. A wrong tool or a full inventory adds nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GatheringTests : SceneTest
{
    [Fact]
    public void GatheringAddsAWeightedItemShowsItAndDepletesTheNode()
    {
        GatheringItem rock = Find<GatheringItem>("Rock");
        Transform content = Find<GUIMaster>("GUIMaster").gatheringUIContent;
        rock.Gather("Pickaxe");
        // The first pickaxe gather writes "Stone X2" into the label's first child.
        Assert.Equal("Stone X2", content.GetChild(0).GetChild(0).GetComponent<Text>().text);
        Engine.Wait(3f);
        // Three seconds of engine time is enough for the label clone to be removed.
        Assert.Null(GameObject.Find("gatheringUIPrefab(Clone)"));

        rock.Gather("Hand");
        Assert.Null(GameObject.Find("GatherEffect(Clone)"));
        rock.Gather("Pickaxe");
        // The gathers end up as one inventory entry with id 2 and a stack of 5.
        Item stone = Assert.Single(Inventory.Instance.items);
        Assert.Equal(2, stone.id);
        Assert.Equal(5, stone.stack);
        Assert.Null(GameObject.Find("Rock"));
        Assert.NotNull(GameObject.Find("Tree"));
        // The destroyed rock's transform is still read here, so the effect must sit where the rock
        // was.
        Assert.Equal(rock.transform.position, GameObject.Find("GatherEffect(Clone)").transform.position);
    }

    [Fact]
    public void NodeOutsideGatheringIsDestroyedByItsViewId()
    {
        GatheringItem boulder = Find<GatheringItem>("Boulder");
        for (int i = 0; i < 3; i++)
            boulder.Gather("Pickaxe");
        Assert.Null(GameObject.Find("Boulder"));
        Assert.Equal(boulder.transform.position, GameObject.Find("GatherEffect(Clone)").transform.position);
    }

    [Fact]
    public void WrongWeaponOrFullInventoryGathersNothing()
    {
        GatheringItem rock = Find<GatheringItem>("Rock");
        rock.Gather("Axe");
        Assert.Empty(Inventory.Instance.items);

        Inventory.Instance.capacity = 0;
        rock.Gather("Pickaxe");
        Assert.Contains("Inventory is full", output.ToString());
        Assert.Empty(Inventory.Instance.items);
        // The count is still 3 after both refused gathers.
        Assert.Equal(3, rock.gatheringTimes);
    }
}
