/*
 * List subclass that carries paging metadata alongside one page of items. ToPagedList counts the
 * whole query, then fetches one page with Skip and Take through Entity Framework Core's
 * ToListAsync. It passes both results to the constructor, which derives the page count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using System.Runtime.Serialization;

namespace bravivan.shared.api.contract.model
{
    public class PagedList<T> : List<T>
    {
        [DataMember(Order = 1)]
        public int CurrentPage { get; set; }
        [DataMember(Order = 2)]
        public int TotalPages { get; set; }
        [DataMember(Order = 3)]
        public int PageSize { get; set; }
        [DataMember(Order = 4)]
        public int TotalCount { get; set; }
        /// <summary>
        /// Both flags are derived from CurrentPage, so page 3 of 3 gives HasPrevious true and
        /// HasNext false.
        /// </summary>
        [DataMember(Order = 5)]
        public bool HasPrevious => CurrentPage > 1;
        [DataMember(Order = 6)]
        public bool HasNext => CurrentPage < TotalPages;

        public PagedList()
        {
        }
        public PagedList(List<T> items, int count, int pageNumber, int pageSize)
        {
            TotalCount = count;
            PageSize = pageSize;
            CurrentPage = pageNumber;
            // Rounds up so that a partial last page still counts: 23 items at page size 10 give
            // Math.Ceiling(2.3) = 3 pages.
            TotalPages = (int)Math.Ceiling(count / (double)pageSize);

            AddRange(items);
        }

        public static async Task<PagedList<T>> ToPagedList(IQueryable<T> source, int pageNumber, int pageSize)
        {
            var count = source.Count();
            // Skip uses pageNumber - 1, so page numbers start at 1: page 3 of size 10 skips 20
            // items and takes up to 10, which is 3 items when the total is 23.
            var items = await source.Skip((pageNumber - 1) * pageSize).Take(pageSize).ToListAsync();

            return new PagedList<T>(items, count, pageNumber, pageSize);
        }
    }
}
