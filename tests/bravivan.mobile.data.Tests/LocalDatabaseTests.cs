/*
 * Runs the mobile app's local storage services against real SQLite. Each test resolves one service
 * from the container, writes rows through it and reads them back. The checks cover which rows a
 * query skips, how results are ordered and limited, when a create updates an existing row, and
 * lookup by an encrypted email. xUnit builds a fresh class instance for every test, so the
 * constructor and Dispose run once per test.
 */
using bravivan.mobile.data;
using bravivan.mobile.data.Database;
using bravivan.mobile.data.Database.Model;
using bravivan.shared.constant.enums;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;

namespace bravivan.mobile.data.Tests;

/// <summary>
/// The local-database services as the app registers them (ConfigureDataServices beside a singleton
/// MobileDbContext on a SQLite file), each test on its own temporary file.
/// </summary>
public class LocalDatabaseTests : IDisposable
{
    /// <summary>
    /// The N format gives 32 hex digits with no hyphens, so each instance gets a distinct file in
    /// the temp folder.
    /// </summary>
    private readonly string _path = Path.Combine(Path.GetTempPath(), $"bravivan-data-{Guid.NewGuid():N}.db");
    private readonly ServiceProvider _services;

    public LocalDatabaseTests()
    {
        var services = new ServiceCollection();
        // Both the context and its options are singletons, so every resolved service shares one
        // MobileDbContext and sees the rows the others saved.
        services.AddEntityFrameworkSqlite().AddDbContext<MobileDbContext>(options => options.UseSqlite($"Data Source={_path}"),
            ServiceLifetime.Singleton, ServiceLifetime.Singleton);
        services.ConfigureDataServices();
        _services = services.BuildServiceProvider();
    }

    private T Get<T>() => _services.GetRequiredService<T>();

    public void Dispose()
    {
        // Disposing the provider first disposes the singleton context and its connection.
        _services.Dispose();
        // Microsoft.Data.Sqlite pools connections, and a pooled connection keeps the file open, so
        // the pools are cleared before the file is deleted.
        SqliteConnection.ClearAllPools();
        File.Delete(_path);
    }

    /// <summary>
    /// Builds an unsaved reading with one measurement per given metric, each with value 70. The
    /// reading type and deleted date are left unset, so tests set them afterwards to make a reading
    /// be filtered out.
    /// </summary>
    private static ReadingDbModel Reading(DateTime createdDate, params BodyMetricType[] metrics) => new()
    {
        ReadingId = Guid.NewGuid(),
        CreatedDate = createdDate,
        DeviceTypeId = (int)DeviceType.TanitaMC780,
        Measurements = metrics.Select(m => new MeasurementDbModel { MeasurementId = Guid.NewGuid(), BodyMetricTypeId = (byte)m, BodyMetricValue = 70 }).ToList()
    };

    [Fact]
    public async Task Readings_are_read_by_metric_newest_first_with_count_and_by_year_range()
    {
        var readings = Get<IReadingDatabaseService>();
        var old = Reading(new DateTime(2021, 3, 1), BodyMetricType.BodyWeight, BodyMetricType.FatMass);
        var newer = Reading(new DateTime(2023, 5, 1), BodyMetricType.BodyWeight);
        var newest = Reading(new DateTime(2023, 6, 1), BodyMetricType.BodyWeight);
        var deleted = Reading(new DateTime(2024, 1, 1), BodyMetricType.BodyWeight);
        // A deleted reading from 2024 and a typed reading from 2025 appear neither in the lists
        // nor in the year range below. Both filters therefore apply to both queries.
        deleted.DeletedDate = DateTime.UtcNow;
        var typed = Reading(new DateTime(2025, 1, 1), BodyMetricType.BodyWeight);
        typed.ReadingTypeId = 1;
        await readings.CreateAsync([old, newer, newest, deleted, typed]);

        // The limit of 2 keeps the two newest of the three eligible weight readings, with the
        // newest first.
        var lastTwo = await readings.ReadByBodymetricTypeIdAsync((int)BodyMetricType.BodyWeight, 2);
        Assert.Equal([newest.ReadingId, newer.ReadingId], lastTwo.Select(r => r.ReadingId));
        // Only the 2021 reading has fat mass, and its weight measurement is left out of the
        // returned list.
        var fat = Assert.Single(await readings.ReadByBodymetricTypeIdAsync((int)BodyMetricType.FatMass, 5));
        Assert.Equal((byte)BodyMetricType.FatMass, Assert.Single(fat.Measurements).BodyMetricTypeId);

        // The first item is the earliest year (2021) and the second the latest (2023) among
        // eligible readings; a metric with no readings gives null.
        Assert.Equal(Tuple.Create(2021, 2023), await readings.GetMaxMinYearAsync((int)BodyMetricType.BodyWeight));
        Assert.Null(await readings.GetMaxMinYearAsync((int)BodyMetricType.BoneMass));
    }

    [Fact]
    public async Task A_local_goal_edits_the_open_goal_and_a_synced_goal_keeps_its_completed_date()
    {
        var goals = Get<IGoalDatabaseService>();
        var userId = Guid.NewGuid();
        var metric = (byte)BodyMetricType.BodyWeight;
        // A goal carrying ids and a completed date, as one from the server would.
        var completed = await goals.CreateAsync(Guid.NewGuid(), userId, Guid.NewGuid(), metric, 80, 75, new DateTime(2022, 1, 1), new DateTime(2022, 6, 1));
        var open = await goals.CreateAsync(null, userId, null, metric, 75, 72, DateTime.UtcNow, null);

        // A second create with null ids updates the open local goal instead of adding one: same
        // GoalId, still two goals, target now 70.
        var edited = await goals.CreateAsync(null, userId, null, metric, 74, 70, DateTime.UtcNow, null);

        Assert.Equal(open.GoalId, edited.GoalId);
        var stored = await goals.GetGoalsAsync(metric);
        Assert.Equal(2, stored.Count);
        Assert.Equal(70, stored.Single(g => !g.CompletedDate.HasValue).TargetValue);
        Assert.Equal(new DateTime(2022, 6, 1), stored.Single(g => g.GoalId == completed.GoalId).CompletedDate);
    }

    [Fact]
    public async Task The_stored_user_email_decrypts_and_the_user_is_found_again_by_it()
    {
        var users = Get<IUserDatabaseService>();
        var email = EncryptionHelper.GetEncryptedText("ann@example.com");
        var password = EncryptionHelper.GetEncryptedText("Secret#123");
        var userId = Guid.NewGuid();
        // The email and password are stored as given, already encrypted, and come back decryptable
        // by GetPlainText.
        await users.CreateAsync(email, password, "Ann", "Lee", new DateTime(1990, 2, 3), 2, userId, Guid.NewGuid(),
            false, false, false, false, false, null, null, false, null, null, null, false, false, null);

        var user = await users.GetUserAsync();
        Assert.Equal("ann@example.com", EncryptionHelper.GetPlainText(user.Email));
        Assert.Equal("Secret#123", EncryptionHelper.GetPlainText(user.Password));

        // A freshly encrypted copy of the same address finds the stored user and returns it with
        // its original UserId.
        var updated = await users.UpdateByEmailAsync(EncryptionHelper.GetEncryptedText("ann@example.com"), password, "Anne", "Lee",
            new DateTime(1990, 2, 3), 2, false, false, false, false, false, false, null, null, false, null, null, null, false, null);
        Assert.Equal(userId, updated.UserId);
        // An address with no stored user gives null rather than creating a user.
        Assert.Null(await users.UpdateByEmailAsync(EncryptionHelper.GetEncryptedText("bob@example.com"), password, "Bob", "Lee",
            new DateTime(1990, 2, 3), 1, false, false, false, false, false, false, null, null, false, null, null, null, false, null));
    }

    [Fact]
    public async Task A_token_within_a_minute_of_expiry_is_dropped_and_a_valid_one_is_used_for_calls()
    {
        var tokens = Get<ITokenDatabaseService>();
        // 45 seconds from expiry falls within the one-minute margin, so GetAsync treats the user
        // token as absent.
        await tokens.CreateAsync("user-token", DateTime.UtcNow.AddSeconds(45), isUserToken: true);
        await tokens.CreateAsync("app-token", DateTime.UtcNow.AddHours(1), isUserToken: false);

        Assert.Null(await tokens.GetAsync(isUserToken: true));
        // PopulateTokenAsync reads the stored app token, which has an hour left.
        Assert.Equal("app-token", await Get<ITokenService>().PopulateTokenAsync(isUserToken: false));
    }

    [Fact]
    public async Task An_image_stored_again_is_kept_beside_a_new_one()
    {
        var images = Get<IImageDatabaseService>();
        var id = Guid.NewGuid();
        await images.CreateAsync([new ImageDbModel { Id = id, Image = [1] }]);

        // Storing an image with an id already present neither fails nor adds a second copy, so the
        // new id brings the total to two.
        await images.CreateAsync([new ImageDbModel { Id = id, Image = [1] }, new ImageDbModel { Id = Guid.NewGuid(), Image = [2] }]);

        var stored = await images.GetImagesAsync();
        Assert.Equal(2, stored.Count);
        Assert.Contains(id, stored.Select(i => i.Id));
    }
}
