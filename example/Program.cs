/*
 * Drives the game scripts without an engine: the field initializers and constructor build the
 * scene's objects, Frame fakes a frame by setting the held keys and sending FixedUpdate then
 * Update, and Contact fakes a trigger by sending OnTriggerEnter2D both ways. Round plays one
 * scripted sequence on the same shared objects and reads state back through Run, Climb, Carries
 * and Built. Later steps depend on what earlier ones left behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Plays the engine's part: the level as the scene would hold it, frames and contacts.
public class Level
{
    /// <summary>
    /// Field initializers run in this order before the constructor body, so both players exist when
    /// the constructor hands them to the walls.
    /// </summary>
    public Player player1 = MakePlayer(KeyCode.A, KeyCode.D, KeyCode.W, KeyCode.S);
    public Player player2 = MakePlayer(KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.UpArrow, KeyCode.DownArrow);
    public Building wall1, wall2;
    public BrickSpawner spawner = new GameObject().AddComponent<BrickSpawner>();
    public Bear bear = Make("Bear", true).AddComponent<Bear>();
    public Transform border = Make("Border").transform;
    public MainMenu menu = new GameObject().AddComponent<MainMenu>();

    public Level()
    {
        wall1 = MakeWall(player1, player2);
        wall2 = MakeWall(player2, player1);
        spawner.brick = Make("Brick");
        // Brick reads exactly three spawn points, children 0 to 2 of the spawner, so three empty
        // children are made here.
        for (int i = 0; i < 3; i++)
        {
            new GameObject().transform.SetParent(spawner.transform);
        }
        bear.punchSound = new AudioClip();
        // Start is sent last, after every reference it could read has been set.
        Send("Start");
    }

    void Send(string message)
    {
        // Scripts get each message in this fixed order, and a disabled one is skipped.
        foreach (MonoBehaviour script in new MonoBehaviour[] { player1, player2, wall1, wall2, spawner, bear, menu })
        {
            if (script.enabled) script.gameObject.SendMessage(message);
        }
    }

    public void Frame(params KeyCode[] keys)
    {
        // The whole set is replaced, so any key not listed counts as released, and Frame() with no
        // keys releases all of them.
        Input.held = new(keys);
        Send("FixedUpdate");
        Send("Update");
    }

    public void Contact(Component a, Component b)
    {
        // Each side is handed the other's collider, as both objects of a trigger pair would be.
        a.gameObject.SendMessage("OnTriggerEnter2D", b.GetComponent<Collider2D>());
        b.gameObject.SendMessage("OnTriggerEnter2D", a.GetComponent<Collider2D>());
    }

    /// <summary>
    /// Setting the player's touching layers to its climable mask, 1 &lt;&lt; 8 = 256, makes
    /// IsTouchingLayers(climable) true.
    /// </summary>
    public void OnLadder() => player1.GetComponent<Collider2D>().touchingLayers = player1.climable.value;

    /// <summary>
    /// Returns the first brick of the first of the three points that holds one, or null when all
    /// are empty.
    /// </summary>
    public Transform Brick() => Enumerable.Range(0, 3).Select(spawner.transform.GetChild).FirstOrDefault(point => point.childCount > 0)?.GetChild(0);

    public void TakeBrick()
    {
        // One frame with no keys runs before the contact, and Brick must then find a brick,
        // because a null one makes Contact throw a NullReferenceException.
        Frame();
        Contact(player1, Brick());
    }

    /// <summary>
    /// Gives 0 for an untouched wall, whose sprite MakeWall set to entry 0, and -1 for a sprite
    /// that is not in the array.
    /// </summary>
    public static int Built(Building wall) => Array.IndexOf(wall.brickSprites, wall.GetComponent<SpriteRenderer>().sprite);

    public static Rigidbody2D Body(Component thing) => thing.GetComponent<Rigidbody2D>();

    public (float, float) Run() => (Body(player1).velocity.x, player1.transform.localScale.x);

    public (float, float, bool) Climb() => (Body(player1).velocity.y, Body(player1).gravityScale, player1.GetComponent<Animator>().bools.GetValueOrDefault("Climb"));

    public (bool, bool) Carries() => (player1.hasBrick, player1.brickGizmo.GetComponent<SpriteRenderer>().enabled);

    static GameObject Make(string tag, bool moves = false)
    {
        GameObject made = new GameObject { tag = tag };
        made.AddComponent<Collider2D>();
        if (moves)
        {
            made.AddComponent<Rigidbody2D>();
            made.AddComponent<Animator>();
        }
        return made;
    }

    static Player MakePlayer(KeyCode left, KeyCode right, KeyCode up, KeyCode down)
    {
        Player player = Make("Player", true).AddComponent<Player>();
        (player.leftButton, player.rightButton, player.climbUpButton, player.climbDownButton) = (left, right, up, down);
        player.climable.value = 1 << 8;
        player.brickGizmo = new GameObject();
        player.brickGizmo.AddComponent<SpriteRenderer>().enabled = false;
        return player;
    }

    static Building MakeWall(Player owner, Player rival)
    {
        Building wall = Make("BrickWall").AddComponent<Building>();
        // Each entry becomes its own Sprite instance, and since Sprite compares by reference,
        // IndexOf in Built can tell the stages apart.
        wall.brickSprites = Array.ConvertAll(wall.brickSprites, blank => new Sprite());
        wall.gameObject.AddComponent<SpriteRenderer>().sprite = wall.brickSprites[0];
        (wall.myPlayer, wall.otherPlayer, wall.myWinText) = (owner.gameObject, rival.gameObject, new GameObject { activeSelf = false });
        return wall;
    }

    // Plays one short round and prints one line a job.
    public static void Main() => Console.WriteLine(string.Join("\n", new Level().Round()));

    /// <summary>
    /// Steps run lazily, only as far as the caller enumerates, so each reading is taken right after
    /// its own actions.
    /// </summary>
    public IEnumerable<string> Round()
    {
        Frame(KeyCode.D);
        yield return $"run (velocity, facing): {Run()}";
        OnLadder();
        Frame(KeyCode.W);
        yield return $"climb (velocity, gravity, pose): {Climb()}";
        TakeBrick();
        yield return $"take (brick, gizmo): {Carries()}, point empty {Brick() == null}";
        Frame();
        yield return $"spawn: {Enumerable.Range(0, 3).Sum(i => spawner.transform.GetChild(i).childCount)} brick";
        Contact(player1, wall1);
        yield return $"build (sprite, brick, gizmo): {Built(wall1)}, {Carries()}";
        Contact(bear, border);
        TakeBrick();
        Contact(bear, player1);
        yield return $"bear turns at the border: {Body(bear).velocity.x}";
        yield return $"punch (brick, gizmo): {Carries()}, {string.Join(" ", bear.GetComponent<Animator>().triggers)}, sound {AudioSource.played.clip == bear.punchSound}";
        // Together with the brick built earlier, these four take-and-build pairs bring wall1 to
        // five bricks.
        for (int i = 0; i < 4; i++)
        {
            TakeBrick();
            Contact(player1, wall1);
        }
        // Keys for both players are held after the win to read whether either can still move.
        Frame(KeyCode.D, KeyCode.LeftArrow);
        yield return $"win: {wall1.myWinText.activeSelf}, keys held give {Body(player1).velocity.x}, {Body(player2).velocity.x}";
        menu.LoadScene("Game");
        yield return $"load: {SceneManager.loadedScene}";
        menu.Quit();
        yield return $"quit: {Application.quitAsked}";
    }
}
