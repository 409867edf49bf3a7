/*
 * Runs one level built from six pet task prefabs in the order feed the dog, find it, play ball
 * with the cat, the ring show, feed a pen animal and walk the dog. It checks each hand-off through
 * dialog, animator flags, spawned clones and the objective number. All fixtures are wired before
 * Play starts the level. The assertion blocks then follow the tasks in the order they were passed,
 * so each block depends on the previous task having ended and the engine having run long enough
 * for the next prefab to appear.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static LevelScene;

public class PetTests : HomeTest
{
    /// <summary>
    /// True when the named object lies within d of b. The default 0.01 suits objects that should
    /// arrive exactly on a point, and the ring checks widen it to 0.2.
    /// </summary>
    static bool Near(string a, Vector3 b, float d = 0.01f) { return Vector3.Distance(F(a).transform.position, b) < d; }

    [Fact]
    public void J32_FeedFindPlayShowAndWalkThePets()
    {
        var food = TaskPrefab("FeedDog");
        var df = Add<DogFoodTask>("DogBowl", food, 2, 0, "dropPlace");
        df.dog = O("Dog", food, 3);
        df.dog.AddComponent<Animator>();
        O("Food", df.gameObject, 0, 0, null, false);
        O("DogFood", food, 1, 0, "PickupItem");

        var find = TaskPrefab("FindDog");
        var fd = Add<FindDogTask>("Park", find, 8);
        fd.Dog = Walker("Dog", find, 0, -3);
        fd.meat = O("Bone", find, 8, 1).transform;

        var play = TaskPrefab("PlayCat");
        var cat = Walker("Kitty", play, 6).AddComponent<CatBallTask>();
        cat.catMout = O("Mouth", cat.gameObject).transform;
        cat.Player = O("Thrower", play).transform;
        Add<PlayTask>("Play", play).cat = cat;
        var ball = Add<ThrowBall>("FootBall", play, 1, 0, "PickupItem");
        ball.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        ball.Force = 2;
        ball.Direction = O("Aim", play, 0, 5).transform;
        cat.Target = ball.transform;

        var show = TaskPrefab("PetShow");
        var ps = Add<PetShowTask>("Course", show, 0, 5);
        ps.Dog = Walker("Dog", show, 0, 1);
        foreach (var r in new[] { "Ring", "RingEnd" })
        {
            var ring = Add<RingJump>(r, show, 0, r == "Ring" ? 10 : 15);
            ring.Dog = ps.Dog;
            ring.pet = ps;
        }
        ps.end = ps.transform.parent.Find("RingEnd");

        var feed = TaskPrefab("FeedAnimal");
        var fr = Add<FeedRandomAnimal>("Pen", feed);
        // Both animals get a FeedTask, yet after three tasks have run the test expects exactly one
        // FeedTask left in the scene to be used.
        fr.Animals = new[] { "RABBIT", "CHICKEN" }.Select(n => O(n, feed, 2, 0, "UseItem", false)).ToArray();
        foreach (var a in fr.Animals) a.AddComponent<FeedTask>();

        var walk = TaskPrefab("WalkDog");
        var dog = Walker("Dog", walk, 3, 0, "UseItem");
        dog.AddComponent<BoxCollider>();
        dog.AddComponent<DogWalk>().leash = O("Leash", dog, 0, 0, null, false);
        // The six prefabs are passed in the same order as the assertion blocks below walk through
        // them.
        Play(22, new[] { food, find, play, show, feed, walk });

        // Carrying DogFood to the bowl must set the dog's dogEat flag, leave the bowl's Food child
        // and remove the carried DogFood.
        PickUpOrDrop("DogFood");
        PickUpOrDrop("DogBowl");
        Assert.True(F("Dog").GetComponent<Animator>().GetBool("dogEat"));
        Assert.NotNull(F("Food"));
        Assert.Null(F("DogFood"));
        Engine.Run(3.5f);

        Assert.Equal("Tommy...!!", Dialog);
        var bone = F("Bone").transform.position;
        RunUntil(() => Near("Dog", bone));
        Assert.False(F("Dog").GetComponent<Animator>().GetBool("dogRun"));
        // Objective 2 is checked only after the player stands at x = 6 and 3.1 seconds have
        // passed.
        P.transform.position = new Vector3(6, 0, 0);
        Engine.Run(3.1f);
        Assert.Equal(2, ObjectiveNumber);
        Engine.Run(3.5f);

        PickUpOrDrop("FootBall");
        Assert.True(P.GetComponent<Animator>().IsTriggerSet("ThrowSnowBall"));
        Assert.False(P.GetComponent<HandPosition>().Grabed);
        Engine.Run(1f);
        Assert.Null(F("FootBall").transform.parent);
        var thrown = F("FootBall");
        // The ball's single recorded force must equal the unit vector from ball to Aim times Force
        // 2. A throw in any other direction or with any other strength fails here.
        Assert.True((F("Aim").transform.position - thrown.transform.position).normalized * 2 == thrown.GetComponent<Rigidbody>().forces.Single());
        RunUntil(() => F("FootBall").transform.parent == F("Mouth").transform);
        RunUntil(() => ObjectiveNumber == 3);
        // Once objective 3 is reached, the cat task must no longer be active.
        Assert.False(Find<CatBallTask>().active);
        Engine.Run(3.5f);

        // A ring touch before the show has reached its start must not trigger a jump, but the
        // player is already busy.
        Touch(F("Dog"), F("Ring"));
        Assert.False(F("Dog").GetComponent<Animator>().IsTriggerSet("dogJump"));
        Assert.True(P.GetComponent<PlayerController>().isBusy);
        RunUntil(() => Find<PetShowTask>().reached);
        foreach (var r in new[] { "Ring", "RingEnd" })
        {
            // Each ring is touched only once the dog is within 0.2 of it. The trigger is reset
            // afterwards so the next ring cannot pass on a stale trigger.
            RunUntil(() => Near("Dog", F(r).transform.position, 0.2f));
            Touch(F("Dog"), F(r));
            Assert.True(F("Dog").GetComponent<Animator>().IsTriggerSet("dogJump"));
            F("Dog").GetComponent<Animator>().ResetTrigger("dogJump");
        }
        Engine.Run(1.6f);
        // After the last ring, the dog's agent speed must be 0 and the player must be free again.
        Assert.Equal(0f, F("Dog").GetComponent<NavMeshAgent>().speed);
        Assert.False(P.GetComponent<PlayerController>().isBusy);
        Engine.Run(3.5f);

        var pet = Find<FeedTask>().gameObject;
        Assert.Single(Object.FindObjectsOfType<FeedTask>());
        Use(pet);
        scene.Press(scene.refs.Use);
        Assert.True(pet.GetComponent<FeedTask>().isFeeded);
        Engine.Run(3.5f);
        Assert.NotNull(F("WalkDog(Clone)"));

        // Using the dog clears its tag and hides Use. Moving the player away makes the dog walk,
        // and the run button switches it to running at speed 3.5 until it reaches the player.
        // Objective 4 follows.
        Use("Dog");
        Assert.Equal("Untagged", F("Dog").tag);
        Assert.False(scene.refs.Use.activeSelf);
        P.transform.position = new Vector3(-6, 0, 4);
        Engine.Run(0.1f);
        Assert.True(F("Dog").GetComponent<Animator>().GetBool("dogWalk"));
        scene.refs.runButton.SetActive(true);
        scene.Press(scene.refs.runButton);
        Engine.Step();
        Assert.True(F("Dog").GetComponent<Animator>().GetBool("dogRun"));
        Assert.Equal(3.5f, F("Dog").GetComponent<NavMeshAgent>().speed);
        RunUntil(() => Near("Dog", P.transform.position));
        Engine.Run(0.1f);
        Assert.False(F("Dog").GetComponent<Animator>().GetBool("dogRun"));
        Assert.Equal(4, ObjectiveNumber);
        Assert.Empty(Engine.Exceptions);
    }
}
