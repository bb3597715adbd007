// The start: does the engine's part and no more. Loads scene 0, runs frames, and plays one short
// session with a player's touches and the physics engine's contacts, printing what the scripts do.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Session;

// This must be set before the first frame, because a frame with a pending load calls the builder
// without checking it.
EngineHost.sceneBuilder = Scenes.Build;
// LoadScene only records the index. The first of the three 1/30 s frames in Run(0.1f) builds the
// scene.
SceneManager.LoadScene(0);
Run(0.1f);
Console.WriteLine($"Level scene {SceneManager.GetActiveScene().buildIndex} opened (saved level {PlayerPrefs.GetInt("level")})");

Transform menu = MainMenu.instance.transform;
GameObject body = GameObject.Find("player");
player figure = body.GetComponent<player>();
Press(menu, "StartBtn");
// Transform.Find searches only direct children, which is where Scenes places the three buttons.
Console.WriteLine($"Start pressed: buttons shown {menu.Find("StartBtn").gameObject.activeSelf}/{menu.Find("MoreGames").gameObject.activeSelf}/{menu.Find("ContactUs").gameObject.activeSelf}, follower on {figure.spline.enabled}");

Input.held = true;
Input.dragX = 2;
Run(0.1f);
Input.held = false;
Console.WriteLine($"Dragged right: track offset {figure.spline.motion.offset.x:F3}");

// Hit delivers the obstacle's collider, tagged red, to the enableballs object on each knee's first
// child.
Hit("leftkneePART", "obstacle");
Hit("rightkneePART", "obstacle");
Run(0.1f);
Console.WriteLine($"Both knees hit: height {body.transform.localPosition.y:F3}");
Hit("headPART", "pickup");
Run(0.1f);
Console.WriteLine($"Regen picked up: height {body.transform.localPosition.y:F3}, pickup left {GameObject.Find("pickup") != null}");

Hit("chestPART", "obstacle");
Run(1);
Console.WriteLine($"Chest hit: follower on {figure.spline.enabled}, loss panel after 1 s {menu.Find("loss").gameObject.activeSelf}");
// These 33 frames follow the chest hit's 30, so the loss panel is checked again at 2.1 s.
Run(1.1f);
Console.WriteLine($"Loss panel after 2 s {menu.Find("loss").gameObject.activeSelf}");
Press(menu.Find("loss"), "revive");
Run(0.1f);
Console.WriteLine($"Revived: loss panel {menu.Find("loss").gameObject.activeSelf}, follower on {figure.spline.enabled}, height {body.transform.localPosition.y:F3}");

GameObject finish = GameObject.Find("finish");
while (Vector3.Distance(body.transform.position, finish.transform.position) > 1) Run(1f / 30);
Console.WriteLine($"At the finish line: progress {menu.Find("slider").GetComponent<Slider>().value:F1}");
body.SendMessage("OnTriggerEnter", finish.GetComponent<Collider>());
Run(1.6f);
Console.WriteLine($"Win panel {menu.Find("winpanel").gameObject.activeSelf}, pop {GameObject.Find("pop") != null}");

Press(menu.Find("winpanel"), "next");
Run(0.1f);
Console.WriteLine($"Next level: scene {SceneManager.GetActiveScene().buildIndex}, saved level {PlayerPrefs.GetInt("level")}");
