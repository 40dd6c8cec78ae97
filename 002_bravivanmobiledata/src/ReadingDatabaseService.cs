/*
 * Reads, counts, inserts and deletes reading rows and their measurements through the Entity
 * Framework context passed to the constructor. Almost every read starts from the filtered
 * _readings query, sorts newest first by CreatedDate and projects into fresh ReadingDbModel
 * objects whose Measurements list keeps only the requested body metric types. Properties not
 * copied in those projections keep their defaults. Writes go through the same shared context and
 * are committed by SaveChangesAsync.
 */
using bravivan.mobile.data.Database.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace bravivan.mobile.data
{
    using bravivan.mobile.data.Database;
    using Microsoft.EntityFrameworkCore;

    public class ReadingDatabaseService : IReadingDatabaseService
    {
        private readonly MobileDbContext _scanDbcontext;
        /// <summary>
        /// Leaves out soft-deleted rows (DeletedDate set) and any reading with a ReadingTypeId, so
        /// the projecting reads only see untyped readings.
        /// </summary>
        public IQueryable<ReadingDbModel> _readings => _scanDbcontext.Reading.Where(reading => !reading.DeletedDate.HasValue && (!reading.ReadingTypeId.HasValue));
        /// <summary>
        /// Leaves out only soft-deleted rows, so typed readings are included; used by deletion and
        /// by GetLatestReadingAsync.
        /// </summary>
        public IQueryable<ReadingDbModel> _allReadings => _scanDbcontext.Reading.Where(reading => !reading.DeletedDate.HasValue);

        public ReadingDatabaseService(MobileDbContext scanDbContext) {
            _scanDbcontext = scanDbContext;            
        }

        /// <summary>
        /// Takes the newest count readings first and only then filters their measurements. For
        /// example, with count 5 and the types present in 2 of the newest 5, all 5 come back and 3
        /// have empty Measurements lists.
        /// </summary>
        public async Task<List<ReadingDbModel>> ReadByBodymetricTypeIdsAsync(List<byte> bodyMetricTypeIds, int count)        
        {
            return await _readings.OrderByDescending(x => x.CreatedDate).Take(count).Select(reading => new ReadingDbModel() { CreatedDate = reading.CreatedDate, DeviceTypeId = reading.DeviceTypeId, ReadingTypeId = reading.ReadingTypeId, KioskId = reading.KioskId, ReadingId = reading.ReadingId, Measurements = reading.Measurements.Where(m => bodyMetricTypeIds.Contains(m.BodyMetricTypeId)).ToList() }).ToListAsync();            
        }

        public async Task<List<ReadingDbModel>> ReadAsync(int count)
        {
            return await _readings.OrderByDescending(x => x.CreatedDate).Take(count).Select(reading => new ReadingDbModel() { CreatedDate = reading.CreatedDate, DeviceTypeId = reading.DeviceTypeId, ReadingTypeId = reading.ReadingTypeId, KioskId = reading.KioskId, ReadingId = reading.ReadingId, Measurements = reading.Measurements.ToList() }).ToListAsync();
        }

        /// <summary>
        /// Unlike the list overload, readings lacking the type are dropped before Take, so each of
        /// the up to count results holds at least one matching measurement.
        /// </summary>
        public async Task<List<ReadingDbModel>> ReadByBodymetricTypeIdAsync(int bodyMetricTypeId, int count)
        {
            return await _readings.OrderByDescending(x => x.CreatedDate).Where(a => a.Measurements.Any(m => m.BodyMetricTypeId == bodyMetricTypeId)).Take(count).Select(reading => new ReadingDbModel() { CreatedDate = reading.CreatedDate, DeviceTypeId = reading.DeviceTypeId, ReadingTypeId = reading.ReadingTypeId, KioskId = reading.KioskId, ReadingId = reading.ReadingId, Measurements = reading.Measurements.Where(m => m.BodyMetricTypeId == bodyMetricTypeId).ToList() }).ToListAsync();            
        }

        public async Task<ReadingDbModel> ReadLatestByBodymetricTypeIdsAsync(List<byte> bodyMetricTypes)
        {
            IQueryable<ReadingDbModel> datasource = _readings;

            // Each pass adds another Any filter, so a reading must contain every listed type. An
            // empty list adds no filter and yields the newest reading with an empty Measurements
            // list.
            foreach (var metric in bodyMetricTypes)
            {
                datasource = datasource.Where(m => m.Measurements.Any(m => m.BodyMetricTypeId == metric));
            }

            return await datasource.OrderByDescending(x => x.CreatedDate).Take(1).Select(reading => new ReadingDbModel() { CreatedDate = reading.CreatedDate, DeviceTypeId = reading.DeviceTypeId, ReadingTypeId = reading.ReadingTypeId, KioskId = reading.KioskId, ReadingId = reading.ReadingId, Measurements = reading.Measurements.Where(m => bodyMetricTypes.Contains(m.BodyMetricTypeId)).ToList() }).FirstOrDefaultAsync();            
        }

        public async Task<ReadingDbModel> ReadLatestByBodymetricTypeIdsV2Async(List<byte> bodyMetricTypes)
        {            

           // The reading itself is not filtered by type: this returns the newest reading, or null
           // if none exist, with only the listed types' measurements, possibly none.
           return await _readings.OrderByDescending(x => x.CreatedDate).Take(1).Select(reading => new ReadingDbModel() { CreatedDate = reading.CreatedDate, DeviceTypeId = reading.DeviceTypeId, ReadingTypeId = reading.ReadingTypeId, KioskId = reading.KioskId, ReadingId = reading.ReadingId, Measurements = reading.Measurements.Where(m => bodyMetricTypes.Contains(m.BodyMetricTypeId)).ToList() }).FirstOrDefaultAsync();
        }

        public async Task<ReadingDbModel> ReadLatestByBodymetricTypeIdAsync(int bodyMetricTypeId, DateTime createdDate)
        {
            // The bound is strict, so a reading stamped exactly at createdDate is skipped; this
            // gives the reading just before a known one.
            return await _readings.Where(a => a.CreatedDate < createdDate && a.Measurements.Any(m => m.BodyMetricTypeId == bodyMetricTypeId)).OrderByDescending(x => x.CreatedDate).Take(1).Select(reading => new ReadingDbModel() { CreatedDate = reading.CreatedDate, DeviceTypeId = reading.DeviceTypeId, ReadingTypeId = reading.ReadingTypeId, KioskId = reading.KioskId, ReadingId = reading.ReadingId, Measurements = reading.Measurements.Where(m => bodyMetricTypeId == m.BodyMetricTypeId).ToList() }).FirstOrDefaultAsync();
        }

 
        public async Task<ReadingDbModel> ReadLatestByBodymetricTypeIdAsync(byte bodyMetricTypeId)
        {
            return await _readings.Where(a => a.Measurements.Any(m => m.BodyMetricTypeId == bodyMetricTypeId)).OrderByDescending(x => x.CreatedDate).Take(1).Select(reading => new ReadingDbModel() { CreatedDate = reading.CreatedDate, DeviceTypeId = reading.DeviceTypeId, ReadingTypeId = reading.ReadingTypeId, KioskId = reading.KioskId, ReadingId = reading.ReadingId, Measurements = reading.Measurements.Where(m => m.BodyMetricTypeId == bodyMetricTypeId).ToList() }).FirstOrDefaultAsync();            
        }

        public async Task<Tuple<int, int>?> GetMaxMinYearAsync(int bodyMetricTypeId)
        {
            // DefaultIfEmpty makes Max and Min return DateTime.MinValue rather than throw when no
            // measurement of the type exists.
            var maximumDate = await _readings
                .Join(_scanDbcontext.Measurement, a => a.ReadingId, b => b.ReadingId, (a, b) => new { a, b })
                .Where(x => x.b.BodyMetricTypeId == bodyMetricTypeId)
                .Select(x => x.a.CreatedDate)
                .DefaultIfEmpty()
                .MaxAsync();

            var minimumDate = await _readings.Join(_scanDbcontext.Measurement, a => a.ReadingId, b => b.ReadingId, (a, b) => new { a, b })
                .Where(x => x.b.BodyMetricTypeId == bodyMetricTypeId)
                .Select(x => x.a.CreatedDate)
                .DefaultIfEmpty()
                .MinAsync();


            // Year 1 means one of the queries found nothing, so null is returned. Otherwise the
            // tuple holds the minimum year first, then the maximum year.
            return maximumDate.Year == DateTime.MinValue.Year || minimumDate.Year == DateTime.MinValue.Year ? default : new Tuple<int, int>(minimumDate.Year, maximumDate.Year);
        }

        public async Task<bool> UserHasScan() 
        {
            // Queries the raw table, so soft-deleted and typed readings count too; true when any
            // reading's device type differs from the constant.
            return await _scanDbcontext.Reading.AnyAsync(m => m.DeviceTypeId != SystemConstants.BloodPressureDeviceTypeId);            
        }

        public async Task DeleteAllAsync()
        {
            var readings = await _allReadings.ToListAsync();

            // Every measurement row is loaded, not only those of the non-deleted readings removed
            // below.
            List<MeasurementDbModel> measurements = await _scanDbcontext.Measurement.ToListAsync();

            _scanDbcontext.Measurement.RemoveRange(measurements);

            _scanDbcontext.Reading.RemoveRange(readings);

            // Both RemoveRange calls are committed by this single save.
            await _scanDbcontext.SaveChangesAsync();
        }

        public async Task<ReadingDbModel> GetLatestReadingAsync()
        {                        
            // Returns the tracked entity rather than a projection, and typed readings are
            // included. Yields null on an empty table.
            return await _allReadings.OrderByDescending(m => m.CreatedDate).Take(1).FirstOrDefaultAsync();            
        }

        public async Task CreateAsync(List<ReadingDbModel> readings)
        {
            var itemsToAdd = new List<ReadingDbModel>();

            foreach (var reading in readings)
            {
                // Runs one synchronous query per input reading against the raw table, so
                // soft-deleted rows also count as existing. Input items sharing an ID are not
                // compared with each other.
                if (_scanDbcontext.Reading.FirstOrDefault(m => m.ReadingId == reading.ReadingId) == null)
                {
                    itemsToAdd.Add(reading);
                }
            }

            await _scanDbcontext.Reading.AddRangeAsync(itemsToAdd);

            await _scanDbcontext.SaveChangesAsync();
        }

        public async Task<List<ReadingDbModel>> ReadByBodymetricTypeIdAsync(byte bodyMetricTypeId, DateTime startDate, DateTime endDate)
        {
            // Start is inclusive and end exclusive. For example, midnight of one day to midnight
            // of the next covers exactly that day. Readings must contain the type, and no count
            // limit applies.
            return await _readings.Where(m => m.CreatedDate >= startDate && m.CreatedDate < endDate && m.Measurements.Any(a => a.BodyMetricTypeId == bodyMetricTypeId))
           .OrderByDescending(x => x.CreatedDate).Select(reading => new ReadingDbModel() { CreatedDate = reading.CreatedDate, DeviceTypeId = reading.DeviceTypeId, ReadingTypeId = reading.ReadingTypeId, KioskId = reading.KioskId, ReadingId = reading.ReadingId, Measurements = reading.Measurements.Where(m => m.BodyMetricTypeId == bodyMetricTypeId).ToList() })
           .ToListAsync();            
        }

        public async Task<List<ReadingDbModel>> ReadByBodymetricTypeIdsAsync(List<byte> bodyMetricTypeIds, DateTime startDate, DateTime endDate)
        {
            // No reading is dropped for lacking the listed types; those in range come back with
            // empty Measurements lists.
            return await _readings.Where(m => m.CreatedDate >= startDate && m.CreatedDate < endDate).OrderByDescending(x => x.CreatedDate)
                .Select(reading => new ReadingDbModel() { CreatedDate = reading.CreatedDate, DeviceTypeId = reading.DeviceTypeId, ReadingTypeId = reading.ReadingTypeId, KioskId = reading.KioskId, ReadingId = reading.ReadingId, Measurements = reading.Measurements.Where(m => bodyMetricTypeIds.Contains(m.BodyMetricTypeId)).ToList() })
                .ToListAsync();
        }

    }
}
