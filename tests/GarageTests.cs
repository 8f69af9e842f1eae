/*
 * Drives the garage scene and checks what it saves. Each test builds the scene with Garage(),
 * presses its buttons with Click and advances time with Frames. It then reads the saved
 * PlayerPrefs, the static carChange fields and the scene's labels and dialogs. Unless a test saves
 * other values before building the scene, money starts at 5000 and the shown car id at 0. Car ids
 * count from 0 while the saved keys count from 1: id 0 writes CAR_1_... and id 1 writes CAR_2_....
 */
using UnityEngine;
using Xunit;

public class GarageTests : Play
{
    /// <summary>
    /// The money label of the garage's car list. Its text follows the money, and its AudioSource
    /// plays after a purchase.
    /// </summary>
    static GUIText Label(Scenes.Garage g) => g.cars.moneyText;

    [Fact]
    public void GarageOpensOnTheSavedCarWithItsStatsAndLock()
    {
        // Saved before the scene is built, so the garage opens on car id 1 instead of 0, and the
        // stats and the 30000 lock price shown are that car's.
        PlayerPrefs.SetInt("ID_KEY", 1);
        Scenes.Garage g = Garage();
        Frames();
        Assert.Equal(5000, PlayerPrefs.GetInt("USER_MONEY"));
        Assert.Equal("ACTIVE", PlayerPrefs.GetString("ADS_FLAG"));
        Assert.Equal(7, g.cars.cars.Count);
        Assert.True(g.cars.garageCars[1].activeSelf);
        Assert.False(g.cars.garageCars[0].activeSelf);
        Assert.Equal("% 60", g.cars.speedText.text);
        Assert.Equal("% 70", g.cars.handleText.text);
        Assert.Equal("% 60", g.cars.brakeText.text);
        Assert.True(g.cars.carLock.enabled);
        Assert.Equal("30000", g.cars.lockText.text);
        Assert.Equal("5000", Label(g).text);
        // The speed bar eases toward 60% of 219 px at the 1120 px design width.
        float first = g.cars.speed_bar.pixelInset.width;
        // On the first frame the width is above 1 but below the 131.4 target. Sixty frames later
        // it is within about 5% of that target and has not passed it.
        Frames(60);
        Assert.InRange(first, 1, 131);
        Assert.InRange(g.cars.speed_bar.pixelInset.width, 125, 131.4f);
    }

    [Fact]
    public void BrowsingClampsToTheSevenCarsAndSavesTheRaceFlag()
    {
        Scenes.Garage g = Garage();
        // One press from id 0 saves id 1, and RACE_FLAG is saved as 0 while that car is shown.
        Click(g.nextCar);
        Frames();
        Assert.Equal(1, PlayerPrefs.GetInt("ID_KEY"));
        Assert.Equal(0, PlayerPrefs.GetInt("RACE_FLAG"));
        // Eight more presses would reach 9 from 1, but the id stops at 6, the last of the seven
        // cars, and that car's model is the one shown.
        for (int i = 0; i < 8; i++) Click(g.nextCar);
        Frames();
        Assert.Equal(6, carChange.id);
        Assert.True(g.cars.garageCars[6].activeSelf);
        // Nine presses back from 6 stop at 0, and with car 0 shown RACE_FLAG reads 1.
        for (int i = 0; i < 9; i++) Click(g.prevCar);
        Frames();
        Assert.Equal(0, carChange.id);
        Assert.Equal(1, PlayerPrefs.GetInt("RACE_FLAG"));
    }

    [Fact]
    public void BuyingTheShownCarChargesItsPriceOrOpensTheCreditDialog()
    {
        Scenes.Garage g = Garage();
        // Car 1 is shown, whose lock price is 30000. With 5000 in hand, answering yes opens the
        // credit dialog and charges nothing.
        Click(g.nextCar);
        Frames();
        Click(g.buyCar);
        Assert.True(g.cars.dialogBox.enabled);
        Assert.Equal("Do you want to buy this car?", g.cars.dialogText.text);
        Click(g.dialogYes);
        Assert.False(g.cars.dialogBox.enabled);
        Assert.True(g.creditDialogBox.activeSelf);
        Assert.Equal(5000, carChange.money);

        // Money is set directly on carChange. 40000 less the 30000 price leaves 10000, and car id
        // 1 is unlocked under CAR_2_AVAILABLE.
        carChange.money = 40000;
        Click(g.buyCar);
        Click(g.dialogYes);
        Assert.Equal(10000, PlayerPrefs.GetInt("USER_MONEY"));
        Assert.Equal(1, PlayerPrefs.GetInt("CAR_2_AVAILABLE"));
        Assert.True(Label(g).GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TheDialogOpensOnlyWithAllThreeStrings()
    {
        Scenes.Garage g = Garage();
        // Blanking only the no label is enough to keep the dialog closed when the button is
        // pressed.
        g.buyCar.GetComponent<ShowStandartDialogBox>().noString = "";
        Click(g.buyCar);
        Assert.False(g.cars.dialogBox.enabled);
    }

    [Fact]
    public void UpgradesAddFivePercentAtTheirPricesAndTheMoneyLabelEases()
    {
        Scenes.Garage g = Garage();
        // Car 0's speed goes from 60 to 63, five percent more, for 1200.
        Click(g.upgrades[0]);
        Click(g.dialogYes);
        Frames();
        Assert.Equal(63, PlayerPrefs.GetInt("CAR_1_SPEED"));
        Assert.Equal(3800, PlayerPrefs.GetInt("USER_MONEY"));
        // SmoothStep at 0.75 covers 84.375% of the gap: 5000 -> 3800 shows 3988.
        Assert.Equal("3988", Label(g).text);
        // Braking goes from 75 to 79, since 75 * 1.05 = 78.75 is saved as 79. The brake and
        // handling upgrades together cost 1800, so 3800 falls to 2000.
        Click(g.upgrades[1]);
        Click(g.dialogYes);
        Click(g.upgrades[2]);
        Click(g.dialogYes);
        Assert.Equal(79, PlayerPrefs.GetInt("CAR_1_BREAK"));
        Assert.Equal(84, PlayerPrefs.GetInt("CAR_1_HANDLE"));
        Assert.Equal(2000, carChange.money);
    }

    [Fact]
    public void UpgradesCapAtOneHundredAndChargeNothingThere()
    {
        // 95 plus five percent is 99.75. The speed ends at 100 and costs the same 1200 as the
        // upgrade from 60, and a second upgrade at 100 leaves the money alone.
        PlayerPrefs.SetInt("CAR_1_SPEED", 95);
        Scenes.Garage g = Garage();
        g.cars.upgradeSpeed();
        Assert.Equal(100, g.cars.cars[0].getCarSpeed());
        Assert.Equal(3800, carChange.money);
        g.cars.upgradeSpeed();
        Assert.Equal(3800, carChange.money);
    }

    [Fact]
    public void UpgradesNeedAnOwnedCarAndEnoughMoney()
    {
        Scenes.Garage g = Garage();
        // 700 is below the brake upgrade's price, so the credit dialog opens and braking stays at
        // 75.
        carChange.money = 700;
        g.cars.upgradeBreak();
        Assert.True(g.creditDialogBox.activeSelf);
        Assert.Equal(75, g.cars.cars[0].getCarBraking());
        carChange.money = 5000;
        // Car 1 is not owned, so the handling upgrade neither charges the 5000 nor changes its 70.
        carChange.id = 1;
        g.cars.upgradeHandle();
        Assert.Equal(5000, carChange.money);
        Assert.Equal(70, g.cars.cars[1].getCarHandling());
    }

    [Fact]
    public void DialogNoClosesTheDialog()
    {
        Scenes.Garage g = Garage();
        Click(g.upgrades[0]);
        Click(g.dialogNo);
        Assert.False(g.cars.dialogBox.enabled);
        Assert.Equal(5000, carChange.money);
    }

    [Fact]
    public void PaintingAnOwnedCarSavesAndShowsItsColours()
    {
        Scenes.Garage g = Garage();
        ClickColorBall ball = Scenes.Script<ClickColorBall>("color_ball");
        ball.carContainer = g.carContainer;
        // 0x33 is 51, and 51 / 255 = 0.2, which is what the reflect colour's red channel shows to
        // three places.
        ball.mainColor = "ff0000";
        ball.reflectColor = "330000";
        Click(ball.gameObject);
        Frames();
        Assert.Equal("ff0000", PlayerPrefs.GetString("CAR_1_COLOR"));
        Assert.Equal("330000", PlayerPrefs.GetString("CAR_1_REFCOLOR"));
        Assert.Equal(1f, g.cars.bodyMaterial.color.r);
        Assert.Equal(0.2f, g.cars.bodyMaterial.GetColor("_ReflectColor").r, 3);

        // The next car, id 1, is not owned. Clicking still saves a colour under CAR_2_COLOR, but
        // it is ffffff and not the ball's ff0000.
        Click(g.nextCar);
        Frames();
        Click(ball.gameObject);
        Assert.Equal("ffffff", PlayerPrefs.GetString("CAR_2_COLOR"));
    }

    [Fact]
    public void TheCreditDialogOpensAndCloses()
    {
        Scenes.Garage g = Garage();
        ClickBonusButton open = Scenes.Script<ClickBonusButton>("bonus");
        open.carContainer = g.carContainer;
        Click(open.gameObject);
        Assert.True(g.creditDialogBox.activeSelf);
        Click(GameObject.Find("credit_close"));
        Assert.False(g.creditDialogBox.activeSelf);
    }

    [Fact]
    public void CreditIsAddedByClickOrAsText()
    {
        Scenes.Garage g = Garage();
        // One click adds 50000 to the starting 5000.
        Click(g.addCredit);
        Assert.Equal(55000, PlayerPrefs.GetInt("USER_MONEY"));
        // With credit set to 0 the click adds nothing. The string "500" sent to increaseCredit is
        // read as a number and adds 500.
        g.addCredit.GetComponent<IncreaseCredit>().credit = 0;
        Click(g.addCredit);
        g.carContainer.SendMessage("increaseCredit", "500");
        Assert.Equal(55500, PlayerPrefs.GetInt("USER_MONEY"));
    }

    [Fact]
    public void FuelModeAndRoadPurchasesChargeTheirPrices()
    {
        // A run that ran dry saved an empty tank.
        PlayerPrefs.SetFloat("GAS", -0.2f);
        Scenes.Garage g = Garage();
        // 200000 covers all three purchases. Fuel costs 10000 and refills GAS from the empty -0.2
        // to 100, and mode costs 25000.
        carChange.money = 200000;
        Scenes.Script<BuyFuelDecMoney>("fuel").carContainer = g.carContainer;
        Scenes.Script<BuyModeDecMoney>("mode").carContainer = g.carContainer;
        Scenes.Script<BuyRoadDecMoney>("road").carContainer = g.carContainer;
        Click(GameObject.Find("fuel"));
        Assert.Equal(190000, carChange.money);
        Assert.Equal(100f, PlayerPrefs.GetFloat("GAS"));
        Click(GameObject.Find("mode"));
        Assert.Equal(165000, carChange.money);
        // The road price is read from ROAD_MONEY after the scene is built: 165000 - 150000 leaves
        // 15000.
        PlayerPrefs.SetInt("ROAD_MONEY", 150000);
        Click(GameObject.Find("road"));
        Assert.Equal(15000, PlayerPrefs.GetInt("USER_MONEY"));

        // A fresh race scene shows the bought fuel as 100%. Holding the up arrow for 30 frames
        // moves the car forward, and the out-of-gas screen stays hidden.
        Engine.Reset();
        Scenes.Race race = Scenes.BuildRace();
        Frames(3);
        Assert.Equal("100%", race.Movement.gasLabel.text);
        Input.heldKeys.Add(KeyCode.UpArrow);
        Frames(30);
        Assert.False(race.gasWarningScreen.activeSelf);
        Assert.True(race.Tracker.transform.position.z > 0);
    }

    [Fact]
    public void ProcessEventSendsTheJoinedAnalyticsEvent()
    {
        ProcessEvent e = Scenes.Script<ProcessEvent>("event");
        e.category = "menu";
        e.action = "click";
        e.value = "play";
        // Category, action and value are joined with hyphens and sent once to
        // analyticsEventFromUnity, as a one-string array in the first argument.
        Click(e.gameObject);
        AndroidCall call = Assert.Single(Calls("analyticsEventFromUnity"));
        Assert.Equal(new[] { "menu-click-play" }, call.args[0]);
    }
}
