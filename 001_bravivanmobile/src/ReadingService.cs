/*
 * Reads stored body-metric readings through the reading database service and returns them in one
 * of two shapes. shared.metric.Reading objects are built by hand, with CreatedDate passed through
 * the time zone service. model.Reading results come from AutoMapper. Each method wraps its call in
 * a try/catch that reports to Sentry and returns an empty list, null or false instead of throwing,
 * so callers must treat those values as possibly meaning failure.
 */
using AutoMapper;
using bravivan.mobile.data;
using bravivan.mobile.model;
using Sentry;

namespace bravivan.mobile
{
    public class ReadingService : IReadingService
    {
        /// <summary>
        /// Used only for the model.Reading results; whether those dates are adjusted depends on the
        /// mapper's configuration, not on the time zone service.
        /// </summary>
        private readonly IMapper _mapper;
      
        private readonly IReadingDatabaseService _readingDatabaseService;
        private readonly ITimeZoneService _timeZoneService;

        public ReadingService(IMapper mapper, IReadingDatabaseService readingDatabaseService, ITimeZoneService timeZoneService)
        {
            _mapper = mapper;
            _readingDatabaseService = readingDatabaseService;
            _timeZoneService = timeZoneService;
        }

        /// <summary>
        /// Blocks on GetAsync(1) synchronously. Because GetAsync returns an empty list on error,
        /// this reports false both when no reading exists and when the read fails.
        /// </summary>
        public bool IsReadingAvailable => GetAsync(1).Result.Any();

        /// <summary>
        /// Only CreatedDate and the measurements are copied; ReadingId keeps its default here,
        /// unlike GetAsync and the year query.
        /// </summary>
        public async Task<List<shared.metric.Reading>> GetByBodyMetricTypeIdsAsync(List<byte> bodyMetricTypeIds, int count)
        {
            try
            {
                var readingDb = await _readingDatabaseService.ReadByBodymetricTypeIdsAsync(bodyMetricTypeIds, count);
               
                // ToList runs inside the try, so errors during time zone conversion or projection
                // are caught and yield an empty list.
                return readingDb.Select(r => new shared.metric.Reading
                {
                    CreatedDate = _timeZoneService.ConvertDateToTimeZoneDate(r.CreatedDate),
                    Measurements = r.Measurements.Select(m => new shared.metric.Measurement
                    {
                        BodyMetricTypeId = m.BodyMetricTypeId,
                        BodyMetricValue = m.BodyMetricValue
                    }).ToList()
                }).ToList();
            }
            catch(Exception e)
            {
                SentrySdk.CaptureException(e);
            }

            return new List<shared.metric.Reading>();
        }
        public async Task<List<model.Reading>> GetByBodyMetricTypeIdAsync(byte bodyMetricTypeId, int count)
        {
            try
            {
                var readingDb = await _readingDatabaseService.ReadByBodymetricTypeIdAsync(bodyMetricTypeId, count);
                // A null or empty database result maps to whatever AutoMapper produces for it,
                // with no extra handling here.
                return _mapper.Map<List<model.Reading>>(readingDb);

            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);
            }

            return new List<model.Reading>();
        }
        public async Task<List<shared.metric.Reading>> GetAsync(int count)
        {
            try
            {
                // The count is passed through unchanged; which readings it selects and in what
                // order is decided by the database service.
                var readingDb = await _readingDatabaseService.ReadAsync(count);

                return readingDb.Select(r => new shared.metric.Reading
                {
                    ReadingId = r.ReadingId,
                    CreatedDate = _timeZoneService.ConvertDateToTimeZoneDate(r.CreatedDate),
                    Measurements = r.Measurements.Select(m => new shared.metric.Measurement
                    {
                        BodyMetricTypeId = m.BodyMetricTypeId,
                        BodyMetricValue = m.BodyMetricValue
                    }).ToList()
                }).ToList();
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);
            }
            return new List<shared.metric.Reading>();
        }

        public async Task<model.Reading> GetLatestByBodyMetricTypeIdsAsync(List<byte> bodyMetricTypes)
        {
            try
            {
                var readingDb = await _readingDatabaseService.ReadLatestByBodymetricTypeIdsAsync(bodyMetricTypes);
                // Differs from the V2 method below only in the database query it calls; the
                // mapping is identical.
                return _mapper.Map<model.Reading>(readingDb);
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);
            }
            return null;
        }
        public async Task<model.Reading> GetLatestByBodyMetricTypeIdsV2Async(List<byte> bodyMetricTypes)
        {
            try
            {
                var readingDb = await _readingDatabaseService.ReadLatestByBodymetricTypeIdsV2Async(bodyMetricTypes);
                return _mapper.Map<model.Reading>(readingDb);
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);
            }
            return null;
        }
        public async Task<float?> GetLatestByBodyMetricTypeIdAsync(byte bodyMetricTypeId)
        {
            try
            {
                var readingDb = await _readingDatabaseService.ReadLatestByBodymetricTypeIdAsync(bodyMetricTypeId);
                // Returns the first measurement's value, or null when there is no reading, no
                // measurement list, or an empty one.
                return readingDb?.Measurements?.FirstOrDefault()?.BodyMetricValue;
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);
            }
            return null;
        }
        /// <summary>
        /// Prefers the latest reading tied to createdDate and otherwise falls back to the latest
        /// reading of that type. Both attempts return the first measurement's value, and the result
        /// is null when neither query finds a reading.
        /// </summary>
        public async Task<float?> GetMeasurementForGoalAsync(DateTime createdDate, byte bodyMetricTypeId)
        {
            try
            {
                var readingDb = await _readingDatabaseService.ReadLatestByBodymetricTypeIdAsync(bodyMetricTypeId, createdDate);
                if (readingDb is not null)
                    return readingDb?.Measurements?.First().BodyMetricValue;

                readingDb = await _readingDatabaseService.ReadLatestByBodymetricTypeIdAsync(bodyMetricTypeId);
                if (readingDb is not null)
                    return readingDb?.Measurements?.First().BodyMetricValue;

            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);
            }
            return null;
        }
        public async Task<MaxMinYear> GetMaxMinYearAsync(byte bodyMetricTypeId)
        {
            try
            {
                var yearDb = await _readingDatabaseService.GetMaxMinYearAsync(bodyMetricTypeId);
                // The tuple's Item1 becomes MinYear and Item2 becomes MaxYear; for example (a, b)
                // gives MinYear a and MaxYear b. A null tuple, meaning no years, yields null.
                return yearDb == null? null : new MaxMinYear { MinYear = yearDb.Item1, MaxYear = yearDb.Item2 };
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);
            }
            return null;
        }
        public async Task<List<shared.metric.Reading>> GetByBodyMetricTypeIdsYearAsync(List<byte> bodyMetricTypeIds, int year)
        {
            try
            {
                // For year Y the range runs from 1 January of Y to 1 January of Y+1. A year
                // outside what DateTime allows, such as 0 or 9999 in the AddYears step, throws and
                // ends in an empty list.
                var dateTimeFrom = new DateTime(year, 1,1);
                var dateTimeTo = dateTimeFrom.AddYears(1);
                var readingDb = await _readingDatabaseService.ReadByBodymetricTypeIdsAsync(bodyMetricTypeIds, dateTimeFrom, dateTimeTo);

                return readingDb.Select(r => new shared.metric.Reading
                {
                    ReadingId = r.ReadingId,
                    CreatedDate = _timeZoneService.ConvertDateToTimeZoneDate(r.CreatedDate),
                    Measurements = r.Measurements.Select(m => new shared.metric.Measurement
                    {
                        BodyMetricTypeId = m.BodyMetricTypeId,
                        BodyMetricValue = m.BodyMetricValue
                    }).ToList()
                }).ToList();
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);
            }

            return new List<shared.metric.Reading>();
        }
        public async Task<bool> ReadingExistAsync()
        {
            try
            {
                // Errors return false, which looks the same as a user with no scans.
                return await _readingDatabaseService.UserHasScan();
            }
            catch (Exception e)
            {
                SentrySdk.CaptureException(e);
            }
            return false;
        }

     
    }
}
