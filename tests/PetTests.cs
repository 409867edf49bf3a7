using System.Linq;
using UnityEngine;
using Xunit;
using static LevelScene;

public class PetTests : HomeTest
{
    static GameObject Pet(string n, GameObject parent, float x = 0, float z = 0, string tag = null)
    {
        var g = O(n, parent, x, z, tag);
        g.AddComponent<Animator>();
        g.AddComponent<NavMeshAgent>();
        return g;
    }

    static bool Near(string a, Vector3 b, float d = 0.01f) { return Vector3.Distance(G(a).transform.position, b) < d; }

    [Fact]
    public void J32_FeedFindPlayShowAndWalkThePets()
    {
        var food = TaskPrefab("FeedDog");
        var df = C<DogFoodTask>("DogBowl", food, 2, 0, "dropPlace");
        df.dog = O("Dog", food, 3);
        df.dog.AddComponent<Animator>();
        O("Food", df.gameObject, 0, 0, null, false);
        O("DogFood", food, 1, 0, "PickupItem");

        var find = TaskPrefab("FindDog");
        var fd = C<FindDogTask>("Park", find, 8);
        fd.Dog = Pet("Dog", find, 0, -3);
        fd.meat = O("Bone", find, 8, 1).transform;

        var play = TaskPrefab("PlayCat");
        var cat = Pet("Kitty", play, 6).AddComponent<CatBallTask>();
        cat.catMout = O("Mouth", cat.gameObject).transform;
        cat.Player = O("Thrower", play).transform;
        C<PlayTask>("Play", play).cat = cat;
        var ball = C<ThrowBall>("FootBall", play, 1, 0, "PickupItem");
        ball.gameObject.AddComponent<Rigidbody>().isKinematic = true;
        ball.Force = 2;
        ball.Direction = O("Aim", play, 0, 5).transform;
        cat.Target = ball.transform;

        var show = TaskPrefab("PetShow");
        var ps = C<PetShowTask>("Course", show, 0, 5);
        ps.Dog = Pet("Dog", show, 0, 1);
        foreach (var r in new[] { "Ring", "RingEnd" })
        {
            var ring = C<RingJump>(r, show, 0, r == "Ring" ? 10 : 15);
            ring.Dog = ps.Dog;
            ring.pet = ps;
        }
        ps.end = ps.transform.parent.Find("RingEnd");

        var feed = TaskPrefab("FeedAnimal");
        var fr = C<FeedRandomAnimal>("Pen", feed);
        fr.Animals = new[] { "RABBIT", "CHICKEN" }.Select(n => O(n, feed, 2, 0, "UseItem", false)).ToArray();
        foreach (var a in fr.Animals) a.AddComponent<FeedTask>();

        var walk = TaskPrefab("WalkDog");
        var dog = Pet("Dog", walk, 3, 0, "UseItem");
        dog.AddComponent<BoxCollider>();
        dog.AddComponent<DogWalk>().leash = O("Leash", dog, 0, 0, null, false);
        Play(22, null, food, find, play, show, feed, walk);

        Pick(G("DogFood"));
        Pick(G("DogBowl"));
        Assert.True(G("Dog").GetComponent<Animator>().GetBool("dogEat"));
        Assert.NotNull(G("Food"));
        Assert.Null(G("DogFood"));
        Engine.Run(3.5f);

        Assert.Equal("Tommy...!!", Say);
        var bone = G("Bone").transform.position;
        Until(() => Near("Dog", bone));
        Assert.False(G("Dog").GetComponent<Animator>().GetBool("dogRun"));
        P.transform.position = new Vector3(6, 0, 0);
        Engine.Run(3.1f);
        Assert.Equal(2, Goal);
        Engine.Run(3.5f);

        Pick(G("FootBall"));
        Assert.True(P.GetComponent<Animator>().IsTriggerSet("ThrowSnowBall"));
        Assert.False(P.GetComponent<HandPosition>().Grabed);
        Engine.Run(1f);
        Assert.Null(G("FootBall").transform.parent);
        Assert.Single(G("FootBall").GetComponent<Rigidbody>().forces);
        Until(() => G("FootBall").transform.parent == G("Mouth").transform);
        Until(() => Goal == 3);
        Assert.False(F<CatBallTask>().active);
        Engine.Run(3.5f);

        Touch(G("Dog"), G("Ring"));
        Assert.False(G("Dog").GetComponent<Animator>().IsTriggerSet("dogJump"));
        Assert.True(P.GetComponent<PlayerController>().isBusy);
        Until(() => F<PetShowTask>().reached);
        foreach (var r in new[] { "Ring", "RingEnd" })
        {
            Until(() => Near("Dog", G(r).transform.position, 0.2f));
            Touch(G("Dog"), G(r));
            Assert.True(G("Dog").GetComponent<Animator>().IsTriggerSet("dogJump"));
            G("Dog").GetComponent<Animator>().ResetTrigger("dogJump");
        }
        Engine.Run(1.6f);
        Assert.Equal(0f, G("Dog").GetComponent<NavMeshAgent>().speed);
        Assert.False(P.GetComponent<PlayerController>().isBusy);
        Engine.Run(3.5f);

        var pet = F<FeedTask>().gameObject;
        Assert.Single(Object.FindObjectsOfType<FeedTask>());
        Use(pet);
        s.Press(s.refs.Use);
        Assert.True(pet.GetComponent<FeedTask>().isFeeded);
        Engine.Run(3.5f);
        Assert.NotNull(G("WalkDog(Clone)"));

        Use(G("Dog"));
        Assert.Equal("Untagged", G("Dog").tag);
        Assert.False(s.refs.Use.activeSelf);
        P.transform.position = new Vector3(-6, 0, 4);
        Engine.Run(0.1f);
        Assert.True(G("Dog").GetComponent<Animator>().GetBool("dogWalk"));
        s.refs.runButton.SetActive(true);
        s.Press(s.refs.runButton);
        Engine.Step();
        Assert.True(G("Dog").GetComponent<Animator>().GetBool("dogRun"));
        Assert.Equal(3.5f, G("Dog").GetComponent<NavMeshAgent>().speed);
        Until(() => Near("Dog", P.transform.position));
        Engine.Run(0.1f);
        Assert.False(G("Dog").GetComponent<Animator>().GetBool("dogRun"));
        Assert.Equal(4, Goal);
        Assert.Empty(Engine.Exceptions);
    }
}
