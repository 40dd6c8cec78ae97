/*
 * Defines the Entity Framework Core context for the app's local database. Each stored model gets
 * one DbSet, and OnModelCreating maps each to a named table with an explicit primary key and seeds
 * the Units table with three mass units. The connection comes only from the options passed to the
 * constructor. Every construction calls EnsureCreated before any set is used, so the first context
 * built on an empty store creates the schema and inserts the seeded rows.
 */
using bravivan.mobile.data.Database.Model;
using Microsoft.EntityFrameworkCore;

namespace bravivan.mobile.data.Database
{
    public class MobileDbContext : DbContext
    {
        public MobileDbContext(DbContextOptions<MobileDbContext> options) : base(options)
        {
            // EnsureCreated builds the tables and seed rows only when the database does not exist.
            // An existing database is left as it is, so this call never applies later model
            // changes and runs no migrations.
            Database.EnsureCreated();
        }

        /// <summary>
        /// Left empty, so provider and connection settings come only from the options passed to the
        /// constructor.
        /// </summary>
        protected override void OnConfiguring(DbContextOptionsBuilder options)
        {
            
        }

        /// <summary>
        /// Set names differ from table names. OnModelCreating chooses each table, for example
        /// Reading maps to Readings.
        /// </summary>
        public DbSet<ReadingDbModel> Reading { get; set; }
        public DbSet<MeasurementDbModel> Measurement { get; set; }
        public DbSet<MeasurementAverageDbModel> MeasurementAverage { get; set; }
        public DbSet<UserDbModel> User { get; set; }
        public DbSet<TokenDbModel> Token { get; set; }
        public DbSet<GoalDbModel> Goal { get; set; }
        public DbSet<LocalizationHtmlDbModel> LocalizationHtml { get; set; }
        public DbSet<CityDbModel> City { get; set; }
        public DbSet<StateDbModel> State { get; set; }
        public DbSet<CountryDbModel> Country { get; set; }
        public DbSet<LocationDbModel> Location { get; set; }
        public DbSet<ContactDbModel> Contact { get; set; }
        public DbSet<LanguageDbModel> Language { get; set; }
        public DbSet<UnitDbModel> Unit { get; set; }
        public DbSet<UserUnitDbModel> UserUnit { get; set; }
        public DbSet<ImageDbModel> Image { get; set; }
        public DbSet<ConfigDbModel> Config { get; set; }
        public DbSet<SyncLogDbModel> SyncLog { get; set; }

        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            base.OnModelCreating(modelBuilder);

            // Every key is named explicitly with HasKey. That covers string keys such as Token and
            // SyncKey, and keys like UserLocationId that naming convention would not find.
            modelBuilder.Entity<ReadingDbModel>().ToTable("Readings").HasKey(a => a.ReadingId);
            modelBuilder.Entity<MeasurementDbModel>().ToTable("Measurements").HasKey(a => a.MeasurementId);
            modelBuilder.Entity<MeasurementAverageDbModel>().ToTable("MeasurementAverages").HasKey(a => a.MeasurementAverageId);
            modelBuilder.Entity<UserDbModel>().ToTable("Users").HasKey(a => a.UserId);
            // The token string itself is the key, so no two rows can hold the same token.
            modelBuilder.Entity<TokenDbModel>().ToTable("Token").HasKey(a => a.Token);
            modelBuilder.Entity<GoalDbModel>().ToTable("Goals").HasKey(a => a.GoalId);
            modelBuilder.Entity<LocalizationHtmlDbModel>().ToTable("LocalizationHtmls").HasKey(a => a.Id);
            modelBuilder.Entity<CountryDbModel>().ToTable("Countries").HasKey(a => a.Id);
            modelBuilder.Entity<StateDbModel>().ToTable("States").HasKey(a => a.Id);
            modelBuilder.Entity<CityDbModel>().ToTable("Cities").HasKey(a => a.Id);
            modelBuilder.Entity<LocationDbModel>().ToTable("Locations").HasKey(a => a.UserLocationId);
            modelBuilder.Entity<ContactDbModel>().ToTable("Contacts").HasKey(a => a.UserContactId);
            modelBuilder.Entity<LanguageDbModel>().ToTable("Languages").HasKey(a => a.LanguageId);
            modelBuilder.Entity<UserUnitDbModel>().ToTable("UserUnits").HasKey(a => a.UserUnitId);
            modelBuilder.Entity<ImageDbModel>().ToTable("Images").HasKey(a => a.Id);
            modelBuilder.Entity<ConfigDbModel>().ToTable("Config").HasKey(a => a.Id);
            modelBuilder.Entity<SyncLogDbModel>().ToTable("SyncLog").HasKey(a => a.SyncKey);

            // Units is configured on its own because it also carries the seed rows below.
            modelBuilder.Entity<UnitDbModel>().ToTable("Units").HasKey(a => a.UnitId);
            // HasData rows need explicit UnitIds, and kilogram is the only default. Each Formula
            // equals how many of that unit make one kilogram: 70 kg is 70 × 2.2046 ≈ 154.32 lb, or
            // 70 × 0.15747 ≈ 11.02 st.
            modelBuilder.Entity<UnitDbModel>().HasData(
                   new UnitDbModel()
                   {
                       UnitId = 1,
                       UnitName = "kilogram",
                       UnitSymbol = "kg",
                       QuantityName = "mass",
                       Formula = 1,
                       IsDefault = true,
                       UnitTypeId = (int)UnitType.Mass
                   },
                   new UnitDbModel()
                   {
                       UnitId = 2,
                       UnitName = "pounds",
                       UnitSymbol = "lb",
                       QuantityName = "mass",
                       Formula = 2.2046f,
                       IsDefault = false,
                       UnitTypeId = (int)UnitType.Mass
                   },
                   new UnitDbModel()
                   {
                       UnitId = 3,
                       UnitName = "stones",
                       UnitSymbol = "st",
                       QuantityName = "mass",
                       Formula = 0.15747f,
                       IsDefault = false,
                       UnitTypeId = (int)UnitType.Mass
                   });   
        }
    }
}
