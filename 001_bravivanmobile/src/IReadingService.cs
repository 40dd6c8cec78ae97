/*
 * Contract for querying stored body-metric readings: by type id with a count, the latest values,
 * year bounds, the value for a goal date, by year, or overall. Some methods return the unqualified
 * Reading type, while others return shared.metric.Reading. ReadingExistAsync answers whether any
 * reading exists.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using bravivan.mobile.model;

namespace bravivan.mobile
{
    public interface IReadingService
    {
        bool IsReadingAvailable { get; }

        Task<List<Reading>> GetByBodyMetricTypeIdAsync(byte bodyMetricTypeId, int count);

        Task<List<shared.metric.Reading>> GetByBodyMetricTypeIdsAsync(List<byte> bodyMetricTypeIds, int count);

        Task<float?> GetLatestByBodyMetricTypeIdAsync(byte bodyMetricTypeId);

        Task<Reading> GetLatestByBodyMetricTypeIdsAsync(List<byte> bodyMetricTypeIds);

        Task<Reading> GetLatestByBodyMetricTypeIdsV2Async(List<byte> bodyMetricTypes);

        Task<MaxMinYear> GetMaxMinYearAsync(byte bodyMetricTypeId);

        Task<float?> GetMeasurementForGoalAsync(DateTime createdDate, byte bodyMetricTypeId);

        Task<List<shared.metric.Reading>> GetByBodyMetricTypeIdsYearAsync(List<byte> bodyMetricTypeIds, int year);
        Task<List<shared.metric.Reading>> GetAsync(int count);
        Task<bool> ReadingExistAsync();

    }
}
