/*
 * A book search result that extends BaseBook with category and product ids, a publication date
 * parsed on demand from the PublishedDate text, a rating scaled for display, and a shallow copy.
 */
using System;
using System.Linq;
using MeltaDex.ReaderService.Models;

namespace AmazonHelper
{
    public class WebBook :BaseBook, ICloneable
    {
        public string CategoryId { get; set; }

        public string ProductId { get; set; }

        private bool isDateChecked = false;
        private DateTime pubDate;
        public new DateTime PubDate 
        { 
            get  
            {
                // The flag is set only by the setter, so until a date is assigned every read
                // parses PublishedDate again.
                if (!isDateChecked)
                {
                    pubDate = DateTime.Now;
                    // On failure TryParse sets pubDate to DateTime.MinValue, which is what gets
                    // returned unless the split below succeeds.
                    if (DateTime.TryParse(PublishedDate, out pubDate))
                        return pubDate;
                 
                    try
                    {

                        // Handles year-month-day text split on hyphens; a null PublishedDate or
                        // non-numeric parts throw and are swallowed, leaving pubDate as it was.
                        var date = PublishedDate.Split('-');
                        if (date.Length == 3)
                            pubDate = new DateTime(Convert.ToInt32(date[0]), Convert.ToInt32(date[1]), Convert.ToInt32(date[2]));
                    }
                    catch (Exception)
                    {
                    }
                }
                return pubDate;
            }
            set
            {
                pubDate = value;
                isDateChecked = true;
            }
        }

        public object Clone()
        {
            // Shallow copy: reference members such as the author list are shared with the
            // original.
            return this.MemberwiseClone();
        }

        public override string ToString()
        {
            // Any throws if BaseAuthors is null, so the list must be set before calling ToString.
            if (!BaseAuthors.Any())
                return string.Format("{0}", Title);
            else
                return string.Format("{0} - {1}", AllAuthors, Title);
        }

        public double? RatingUI
        {
            get
            {
                double result;
                // Unparseable or null Rating gives 0, never null; otherwise the value is rounded
                // to a whole number (to even on .5) and divided by 10, e.g. "35" gives 3.5 and
                // "47.5" gives 4.8.
                if(!double.TryParse(Rating, out result))
                    return 0;
                else
                    return (Math.Round(result) / 5) * 5 / 10;
            }
            set
            {
                // Stores value * 10 as text, so 3.5 becomes "35", which the getter reads back as
                // 3.5. A null value stores an empty string.
                Rating = ((value * 10)).ToString();
            }
        }
    }
}
