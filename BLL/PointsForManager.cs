/*
 * Forwards points-for lookups, listings, inserts, edits and deletes to PointsForService, with a
 * fresh service per call.
 */
using System.Data;
using DAL;
using Models;

namespace BLL
{
    public class PointsForManager
    {
        /// <summary>
        /// Takes no arguments and returns the service's table unchanged.
        /// </summary>
        public DataTable GetAllGiftPointsFor()
        {
            var manager = new PointsForService();
            return manager.GetAllGiftPointsFor();
        }

        public DataTable GetPointsForById(int id)
        {
            PointsForService pointsForService = new PointsForService();
            return pointsForService.GetPointsForById(id);
        }

        /// <summary>
        /// rows and languageVersion are forwarded in that order with no check for zero or negative
        /// rows.
        /// </summary>
        public DataTable GetPointsForByRowsAndLanguageVersion(int rows, string languageVersion)
        {
            PointsForService pointsForService = new PointsForService();
            return pointsForService.GetPointsForByRowsAndLanguageVersion(rows, languageVersion);
        }

        public bool AddPointsFor(PointsFor pointsFor)
        {
            PointsForService pointsForService = new PointsForService();
            return pointsForService.AddPointsFor(pointsFor);
        }

        public bool ModifyPointsFor(PointsFor pointsFor)
        {
            PointsForService pointsForService = new PointsForService();
            return pointsForService.ModifyPointsFor(pointsFor);
        }

        /// <summary>
        /// Deletes by id only; no related PointsForOrder call is made here.
        /// </summary>
        public bool DeletePointsFor(int id)
        {
            PointsForService pointsForService = new PointsForService();
            return pointsForService.DeletePointsFor(id);
        }
    }
}
