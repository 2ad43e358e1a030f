/*
 * Checks the dress-up rules: each test first calls Dress(), changes the outfit through PutOn, Run
 * or ListBank directly, then asserts the worn detail IDs, ListBank.componentDetailCurrentAdd and
 * its undo stack componentDetailHistory.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// The dress-up rules that the jobs rest on.
/// </summary>
public class RuleTest : GameTest
{
    [Fact]
    public void TheDressAndTheShirtWithPantExcludeEachOther()
    {
        Dress();
        PutOn("C00007", 2);

        // Sorting makes the check ignore wear order: CD0201 from Dress() has given way to CD0701
        // and CD0802.
        Assert.Equal(new[] { "CD0101", "CD0401", "CD0701", "CD0802" }, Worn().OrderBy(x => x));
        Assert.Contains("CD0802", ListBank.Instance.componentDetailCurrentAdd.Select(x => x.componentDetailID));
        // Choosing C00002 item 2 brings CD0201 back and drops both CD0701 and CD0802.
        PutOn("C00002", 2);
        Assert.Equal(new[] { "CD0101", "CD0201", "CD0401" }, Worn().OrderBy(x => x));
        // Replay undoes only the last change, so the C00007 outfit returns.
        Run("click replay");
        Assert.Equal(new[] { "CD0101", "CD0401", "CD0701", "CD0802" }, Worn().OrderBy(x => x));
    }

    [Fact]
    public void ABackgroundChangesTheSceneAndNotTheCharacterAndUndoesWithTheRest()
    {
        Dress();
        PutOn("C00010", 1);

        Assert.Equal("background_3", ListBank.Instance.background.sprite.name);
        // The background swap leaves the three default items untouched.
        Assert.Equal(new[] { "CD0101", "CD0201", "CD0401" }, Worn());
        PutOn("C00010", 2);
        // Each background pushed its own undo step, so a single replay only goes back to
        // background_3.
        Run("click replay");
        Assert.Equal("background_3", ListBank.Instance.background.sprite.name);
        Run("click replay");
        Assert.Equal(new[] { "CD0101", "CD0201", "CD0401" }, Worn());
        // The second replay emptied the stack, so both background changes sat on it.
        Assert.Empty(ListBank.Instance.componentDetailHistory);
    }

    [Fact]
    public void ChoosingTheWornItemAddsNoUndoStep()
    {
        Dress();
        // After Dress() this item is already worn, so re-choosing it pushes nothing onto the
        // history.
        PutOn("C00002", 2);

        Assert.Empty(ListBank.Instance.componentDetailHistory);
    }

    [Fact]
    public void ExtrasStandSideBySideAndRemovingOneTakesThatOne()
    {
        Dress();
        PutOn("C00003", 1);
        Run("click box2");
        Component[] extras = Character.components.Where(x => x.componentID == "C00003").ToArray();

        Assert.Equal(new[] { "CD0301", "CD0302" }, extras.Select(x => x.componentDetailID));
        // Removal targets that instance, so CD0301 goes and CD0302 stays.
        Character.RemoveComponent(extras[0]);
        Assert.Equal("CD0302", Character.components.Single(x => x.componentID == "C00003").componentDetailID);
    }

    [Fact]
    public void AnOutfitChangeCarriesOverTheOtherCategoriesThatDoNotClash()
    {
        Dress();
        ListBank listBank = ListBank.Instance;
        ResourceLoader loader = ResourceLoader.Instance;
        List<ComponentDetailConfig> defaults = listBank.componentDetailCurrentAdd;

        // An empty change keeps the same list object and pushes nothing.
        listBank.OnHistoryChange(new List<ComponentDetailConfig>());
        Assert.Same(defaults, listBank.componentDetailCurrentAdd);
        Assert.Empty(listBank.componentDetailHistory);
        listBank.OnHistoryChange(new List<ComponentDetailConfig> { loader.GetComponentDetailConfig("CD0701") });
        // The new item leads, and CD0101 and CD0401 carry over, but clashing CD0201 does not; the
        // old list is pushed.
        Assert.Equal(new[] { "CD0701", "CD0101", "CD0401" }, listBank.componentDetailCurrentAdd.Select(x => x.componentDetailID));
        Assert.Same(defaults, listBank.componentDetailHistory.Peek());
        listBank.OnHistoryChange(new List<ComponentDetailConfig> { loader.GetComponentDetailConfig("CD0202") });
        Assert.Equal(new[] { "CD0202", "CD0101", "CD0401" }, listBank.componentDetailCurrentAdd.Select(x => x.componentDetailID));
    }
}
