// Does Unity's part for src/: builds the scenes in code, runs frames and feeds them keys and clicks.
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public static class Program
{
    static MenuController menu;
    static EndGameController goal;

    /// <summary>
    /// Places the new object with the given component types at (x, y, 0); the GameObject
    /// constructor also adds it to SceneManager.objects, so it joins the current scene at once.
    /// </summary>
    static GameObject Make(string name, float x, float y, params Type[] types){
        GameObject o = new GameObject(name, types);
        o.transform.position = new Vector3(x, y, 0);
        return o;
    }

    static void Menu(){
        menu = Make("Menu", 0, 0, typeof(MenuController)).GetComponent<MenuController>();
        menu.highscore = Make("Highscore", 0, 0, typeof(Text));
    }

    static void Game(){
        Make("Time", -8, 4, typeof(Text), typeof(CountdownController));
        GameObject ground = Make("Ground", 0, -1, typeof(BoxCollider2D));
        ground.GetComponent<BoxCollider2D>().size = new Vector2(18, 1);
        // Layer 1 is bit 1 of a mask, and the stub's GetMask puts that name at index 1, so a
        // raycast with that mask can hit this ground.
        ground.layer = 1; // "Jumpable"
        Make("Player", -7.66f, 0, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(AudioSource), typeof(PlayerController)).tag = "Player";
        Make("Coin", -4, 0, typeof(BoxCollider2D), typeof(AudioSource), typeof(ParticleSystem), typeof(MeshRenderer), typeof(CoinController)).GetComponent<BoxCollider2D>().isTrigger = true;
        Make("Enemy", 0, 0, typeof(BoxCollider2D), typeof(Rigidbody2D), typeof(AudioSource), typeof(EnemyController));
        goal = Make("Goal", 7, 0, typeof(BoxCollider2D), typeof(EndGameController)).GetComponent<EndGameController>();
        goal.GetComponent<BoxCollider2D>().isTrigger = true;
        goal.finishScreen = Make("Finish", 0, 0);
        goal.finishScreen.SetActive(false);
        goal.descriptionField = Make("Description", 0, 0, typeof(Text));
        goal.scoreName = Make("Name", 0, 0, typeof(Text));
    }

    static void Print(){
        // Only active objects are listed, each as its name, its position to two decimals and any
        // Text; an object without Text leaves a trailing space, as in "Player (-7.66, 0.00) ".
        foreach (GameObject o in SceneManager.objects.FindAll(o => o.activeSelf)){
            Console.WriteLine($"{o.name} ({o.transform.position.x:F2}, {o.transform.position.y:F2}) {o.GetComponent<Text>()?.text}");
        }
    }

    public static void Main(){
        SceneManager.scenes["Menu"] = Menu;
        SceneManager.scenes["Game"] = Game;
        SceneManager.LoadScene("Menu");
        // One frame before the first printout lets the menu's scripts run Start and Update.
        SceneManager.Frame();
        Print();
        string line;
        // Each line is one command: start, back and name run one frame, and any other line must be
        // keys followed by a frame count, e.g. "dj 10" holds right, jumps and runs 10 frames.
        while ((line = Console.ReadLine()) != null){
            int frames = 1;
            if (line == "start") menu.onStartClick();
            else if (line == "back") goal.OnBackButton();
            else if (line.StartsWith("name")) goal.scoreName.GetComponent<Text>().text = line.Substring(4).Trim();
            else {
                string[] words = line.Split(' ');
                // A word that holds both a and d counts as left.
                Input.axes["Horizontal"] = words[0].Contains('a') ? -1 : words[0].Contains('d') ? 1 : 0;
                // Frame clears buttonsDown after its first pass, so a jump lasts one frame while
                // the axis holds for all of them.
                if (words[0].Contains('j')) Input.buttonsDown.Add("Jump");
                frames = int.Parse(words[1]);
            }
            for (; frames > 0; frames--) SceneManager.Frame();
            Input.axes.Clear();
            Print();
        }
    }
}
