// Plays the engine's part: opens the garage, buys a car, then drives a race, and prints what the
// scripts computed. Saved settings carry over to the next run, as on the phone.
using System;
using System.Linq;
using UnityEngine;

// One frame lasts 1/30 s, so 30 frames are one second of game time and the 15 frames in Click are
// half a second.
const float frame = 1f / 30;

// Presses and releases a button as a tap would, then runs 15 frames. That lets coroutines,
// animations and a started level load finish before the next step, since a load is done after four
// frames.
void Click(GameObject button)
{
    button.SendMessage("OnMouseDown");
    button.SendMessage("OnMouseUp");
    Engine.Frames(15, frame);
}

// ---- The garage, where the game starts.
Engine.Reset();
Scenes.Garage garage = Scenes.BuildGarage();
Engine.Frames(30, frame);

void ShowCar(string step)
{
    // carChange.id and carChange.money are read through the type, not through the garage instance,
    // so they show whichever car and sum the scripts hold at that moment.
    Car car = garage.cars.cars[carChange.id];
    Console.WriteLine($"{step}: money {garage.cars.moneyText.text}, car {carChange.id + 1} {car.getCarName()} " +
        $"(speed {car.getCarSpeed()}, handling {car.getCarHandling()}, brake {car.getCarBraking()}, " +
        (car.getCarAvailable() == 1 ? "owned)" : $"price {car.getCarPrice()})"));
}

ShowCar("garage opens");
Click(garage.nextCar);
ShowCar("next car");
Click(garage.buyCar);
Click(garage.dialogYes);
Console.WriteLine($"buy it: money {carChange.money}, credit dialog open: {garage.creditDialogBox.activeSelf}");
Click(garage.addCredit);
Console.WriteLine($"add credit: money {garage.cars.moneyText.text}");
Click(garage.buyCar);
Click(garage.dialogYes);
ShowCar("buy it again");
while (PlayerPrefs.GetInt("RACE_FLAG") != 1) Click(garage.prevCar);
ShowCar("back to an owned car");
Click(garage.oneWay);
Click(garage.play);
// Application.loadedLevelName is set only when the load started by play finishes, which happens
// within the frames of that Click.
Console.WriteLine($"mode {PlayerPrefs.GetString("GAME_MODE")}, road {PlayerPrefs.GetInt("LEVEL_INDEX") + 1}: level loaded \"{Application.loadedLevelName}\"");

// ---- The race: the level "all_road" that the play button loaded.
Engine.Reset();
Scenes.Race race = Scenes.BuildRace();
Engine.Frames(3, frame);
Movement movement = race.Movement;
Console.WriteLine($"race starts: car {movement.myId + 1}, fuel {movement.gasLabel.text}, money {movement.moneyTextGUI.text}");
Vector2 gasPosition = new Vector2(1010, 10);
// The touch lies inside the gas button's texture, which BuildRace places at x 1000, y 0 with the
// default 100 by 50 size, so (1010, 10) falls on it.
Input.touches = new[] { new Touch { fingerId = 0, position = gasPosition, phase = TouchPhase.Began } };
for (int second = 1; second <= 3; second++)
{
    Engine.Frames(30, frame);
    Console.WriteLine($"gas held {second} s: speed {movement.speedLabel.text}, distance {movement.distanceLabel.text}, fuel {movement.gasLabel.text}");
}
int pieces = GameObject.FindGameObjectsWithTag("Road").Length;
// Physics is played by hand: the tracker is told it entered the road end's collider.
race.Tracker.SendMessage("OnTriggerEnter", race.roadEnd.GetComponent<Collider>());
Engine.Frame(frame);
Console.WriteLine($"road end reached: {pieces} road pieces, then {GameObject.FindGameObjectsWithTag("Road").Length}");
// Takes a traffic car already spawned, or makes one from the prefab when none exists yet, so the
// crash can always be tried.
GameObject traffic = GameObject.FindGameObjectsWithTag("TrafficCarPrefab").FirstOrDefault()
    ?? (GameObject)UnityEngine.Object.Instantiate(race.trafficPrefab);
// Picks the MainCarBody trigger that BuildRace put under the tracker, out of all the tracker's
// colliders.
Collider body = race.Tracker.GetComponentsInChildren(typeof(Collider)).Cast<Collider>().First(c => c.CompareTag("MainCarBody"));
// The traffic car's crash child receives the player's body collider, as a collision would deliver
// it.
GameObject.Find(traffic.name + "/crash").SendMessage("OnTriggerEnter", body);
Engine.Frame(frame);
Console.WriteLine($"crash into {traffic.name}: game over screen {race.gameOverScreen.activeSelf}");
Console.WriteLine($"report: distance {movement.distanceTextGUI.text}, near misses {movement.nearMissTextGUI.text}, " +
    $"total score {movement.totalScore.text}, money gained {movement.moneyGained.text}, money saved {PlayerPrefs.GetInt("USER_MONEY")}");
Console.WriteLine($"bridge calls recorded: {string.Join("; ", AndroidBridge.calls)}");
