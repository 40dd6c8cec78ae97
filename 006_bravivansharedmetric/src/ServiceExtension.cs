/*
 * Registers the metric services and calculators with the dependency injection container, so it
 * must run before the service provider is built. Every interface registered here gets a new
 * instance on each resolution, except the height wheel generator.
 */
using Microsoft.Extensions.DependencyInjection;

namespace bravivan.shared.metric
{
    public static class ServiceExtension
    {
        /// <summary>
        /// Calling this twice adds each registration again; a single resolution then returns the
        /// last one, while resolving the enumerable returns both.
        /// </summary>
        public static void ConfigureMetricServices(this IServiceCollection services)
        {
            services.AddTransient<IWeightMetricService, WeightMetricService>();
            services.AddTransient<IWaterMassMetricService, WaterMassMetricService>();
            services.AddTransient<IVisceralFatMetricService, VisceralFatMetricService>();
            services.AddTransient<IPhysiqueScoreMetricService, PhysiqueScoreMetricService>();
            services.AddTransient<IPhaseAngleMetricService, PhaseAngleMetricService>();
            services.AddTransient<IMuscleMassMetricService, MuscleMassMetricService>();
            services.AddTransient<IMetabolicAgeMetricService, MetabolicAgeMetricService>();
            services.AddTransient<ILegMuscleScoreMetricService, LegMuscleScoreMetricService>();
            services.AddTransient<IFatFreeMassMetricService, FatFreeMassMetricService>();
            services.AddTransient<IFatMassMetricService, FatMassMetricService>();
            services.AddTransient<IBoneMassMetricService, BoneMassMetricService>();
            services.AddTransient<IBMIMetricService, BMIMetricService>();
            services.AddTransient<IBMRMetricService, BMRMetricService>();
            services.AddTransient<IBravivanScoreMetricService, BravivanScoreMetricService>();
            services.AddTransient<IPhysiqueScoreCalculator, PhysiqueScoreCalculator>();
            services.AddTransient<IBMICalculator, BMICalculator>();
            // As a singleton, one BMIWheelGenerator is shared by every consumer for the provider's
            // lifetime, so any state it keeps is seen by all of them at once.
            services.AddSingleton<IWheelGeneratorHeight, BMIWheelGenerator>();
        }
    }
}
