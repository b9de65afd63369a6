/*
 * Checks the turret parameter table that prices purchases and upgrades and gives each turret
 * type's fire rate, power and average firepower at levels 0 to 3. The constructor runs before each
 * test, so every test reads a fresh table. Parallel test runs are switched off for the whole
 * assembly, which keeps tests from overlapping on shared static state such as StandIn.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The price and firepower table that the buy, upgrade and sell panels and every turret read.
public class TabelaParametrowTests
{
    readonly TabelaParametrow tp;

    public TabelaParametrowTests()
    {
        // Clears StandIn's shared state left by earlier tests before the table component is
        // created.
        StandIn.Reset();
        tp = new GameObject("tabela").AddComponent<TabelaParametrow>();
    }

    [Fact]
    public void PurchaseAndUpgradePrices()
    {
        Assert.Equal(50, tp.IleKosztujeZakup(TypDzialka.dzialko));
        Assert.Equal(100, tp.IleKosztujeZakup(TypDzialka.rakieta));
        Assert.Equal(200, tp.IleKosztujeZakup(TypDzialka.tesla));
        Assert.Equal(400, tp.IleKosztujeZakup(TypDzialka.laser));
        // An upgrade from level n costs the purchase price times n + 1.
        Assert.Equal(50, tp.IleKosztujeUpgrade(TypDzialka.dzialko, 0));
        // Worked example: 50 × (2 + 1) = 150, and for the laser, 400 × (2 + 1) = 1200.
        Assert.Equal(150, tp.IleKosztujeUpgrade(TypDzialka.dzialko, 2));
        Assert.Equal(1200, tp.IleKosztujeUpgrade(TypDzialka.laser, 2));
    }

    [Fact]
    public void FireRateAndPowerPerLevelAndType()
    {
        Assert.Equal(new[] { 2.5f, 4.1f, 5.3f, 6.2f }, Levels(l => tp.Szybkostrzelnosc(TypDzialka.dzialko, l)));
        Assert.Equal(new[] { 0.3f, 0.5f, 0.8f, 1f }, Levels(l => tp.Szybkostrzelnosc(TypDzialka.rakieta, l)));
        Assert.Equal(new[] { 9.8f, 9.8f, 9.8f, 9.8f }, Levels(l => tp.Szybkostrzelnosc(TypDzialka.tesla, l)));
        Assert.Equal(new[] { 5.4f, 7.4f, 8.4f, 14.7f }, Levels(l => tp.Szybkostrzelnosc(TypDzialka.laser, l)));
        Assert.Equal(new[] { 1f, 1.5f, 2f, 2.5f }, Levels(l => tp.SilaOgniaTurreta(TypDzialka.dzialko, l)));
        Assert.Equal(new[] { 30f, 35f, 40f, 45f }, Levels(l => tp.SilaOgniaTurreta(TypDzialka.rakieta, l)));
        Assert.Equal(new[] { 80f, 180f, 400f, 900f }, Levels(l => tp.SilaOgniaTurreta(TypDzialka.tesla, l)));
        Assert.Equal(new[] { 5f, 7f, 9f, 12f }, Levels(l => tp.SilaOgniaTurreta(TypDzialka.laser, l)));
    }

    [Fact]
    public void AverageIsRateTimesPowerExceptTheTeslasOwnFigures()
    {
        // The last argument compares to 4 decimal places, since products of floats like 8.4 × 9
        // are not exact.
        Assert.Equal(2.5f * 1f, tp.SredniaSilaOgnia(TypDzialka.dzialko, 0), 4);
        Assert.Equal(1f * 45f, tp.SredniaSilaOgnia(TypDzialka.rakieta, 3), 4);
        Assert.Equal(8.4f * 9f, tp.SredniaSilaOgnia(TypDzialka.laser, 2), 4);
        // The tesla's average is its own figure per level over its rate, not rate times power.
        Assert.Equal(new[] { 13.3f / 9.8f, 30f / 9.8f, 67f / 9.8f, 150f / 9.8f }, Levels(l => tp.SredniaSilaOgnia(TypDzialka.tesla, l)));
    }

    [Fact]
    public void UnknownLevelGivesNothing()
    {
        // 100 is the level of a spot with no turret bought.
        Assert.Equal(0f, tp.Szybkostrzelnosc(TypDzialka.dzialko, 100));
        // Level 4 is one past the last level, 3, so it also counts as unknown and gives 0.
        Assert.Equal(0f, tp.SilaOgniaTurreta(TypDzialka.laser, 4));
        Assert.Equal(0f, tp.SredniaSilaOgnia(TypDzialka.tesla, 4));
    }

    /// <summary>
    /// Gathers levels 0 to 3 in order so a whole row can be compared as one array.
    /// </summary>
    static float[] Levels(System.Func<int, float> f) => new[] { f(0), f(1), f(2), f(3) };
}
