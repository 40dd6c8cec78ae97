/*
 * Defines AutoMapper conversions between database models and app models and exposes one mapper.
 * The profile lists the maps, and the static class builds and validates them once, on first use.
 */
using AutoMapper;
using bravivan.mobile.data.Database.Model;

namespace bravivan.mobile
{
    internal class AutoMapping : Profile
    {
        public AutoMapping()
        {
            // Email goes through EncryptionHelper.GetPlainText on the way in, and SourceId is left
            // unset by this map.
            CreateMap<UserDbModel, model.User>()
                .ForMember(dest => dest.Email, src => src.MapFrom(s => EncryptionHelper.GetPlainText(s.Email)))
                .ForMember(dest => dest.SourceId, src => src.Ignore());

            CreateMap<ReadingDbModel, model.Reading>().ReverseMap();

            // The metric type is a byte in the database model and an enum in the app model, so
            // each direction casts explicitly.
            CreateMap<MeasurementDbModel, model.Measurement>()
              .ForMember(dest => dest.BodyMetricTypeId, src => 
                    src.MapFrom(s => (shared.constant.enums.BodyMetricType)s.BodyMetricTypeId))
              .ReverseMap()
              .ForMember(dest => dest.BodyMetricTypeId, src => src.MapFrom(s => (byte)s.BodyMetricTypeId));

            CreateMap<GoalDbModel, model.Goal>().ReverseMap();
        }
    }

    public static class AutoMapperConfig
    {
        public static IMapper Mapper { get; private set; } = default!;

        static AutoMapperConfig()
        {
            var config = new MapperConfiguration(cfg =>
            {
                cfg.AddProfile<AutoMapping>();
            });
            Mapper = config.CreateMapper();
            // Validation throws if any destination member is left unmapped; inside a static
            // constructor that surfaces as a TypeInitializationException on first use of Mapper.
            config.AssertConfigurationIsValid();
        }
    }
}
