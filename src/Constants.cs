/// <summary>
/// The level chosen in the menu and the game's story and briefing texts.
/// </summary>
public static class Constants
{
    /// <summary>
    /// The level played, from 0 (level 1) to 24 (level 25).
    /// </summary>
    public static int selectedLevel;

    /// <summary>
    /// Index of that level in QuestSystem.AllLevels and in MissionBriefing.
    /// </summary>
    public static int newLevelOrder;

    /// <summary>
    /// The story line the intro cut-scene types.
    /// </summary>
    public static string[] StoryLine =
    {
        "A cold winter morning, and the family's day is just beginning."
    };

    /// <summary>
    /// One briefing a level, shown on the loading screen.
    /// </summary>
    public static string[] MissionBriefing =
    {
        "Get the children warm clothes, then pick up the socks and the teddy.",
        "Pack the school bag and lunch boxes and walk the children to the bus stop.",
        "Feed the dog, then bring the shovel from the garage and clear the snow.",
        "Calm the baby and put the kid to sleep.",
        "Win the snowball fight in the garden.",
        "Roll the snowman's body and head, then decorate it.",
        "Boil water, clear the frozen car window and drive off.",
        "Bring each neighbour the item they ask for.",
        "Put the gifts in their places and turn on the TV.",
        "Put out the fire before it spreads.",
        "Clear the junk piles and deliver the gifts.",
        "Take Mom's book and fix Dad's TV antenna so they come out to play.",
        "Pick up, use and put away the items around the house.",
        "Find the bug spray and get rid of the insects and ants.",
        "Find the right tool and pipe and fix the leak.",
        "Cook a meal and grill meat for the barbecue and the pets.",
        "Wash the car, do the laundry and clean the stain.",
        "Take the bus to ask about a licence, then pass the driving test.",
        "Cook breakfast and place it on the table.",
        "Go shopping for groceries and pay at the counter.",
        "Help the children with their puzzle, solar system and study.",
        "Play the piano, paint the wall and put up the poster.",
        "Walk the dog, find it, and play with the cat.",
        "Read a story and look after the sick child.",
        "Make food, set the table and serve dessert."
    };
}
