/*
 * Wraps GoodsEntitysService for the entity rows tied to a goods record: duplicate checks on bar
 * code and artno, lookups, inserts, edits, inventory changes and deletes. Every method builds a
 * fresh service and returns its result as is, so no state or call order is held here.
 */
using DAL;
using System.Data;
using Models;

namespace BLL
{
    public class GoodsEntitysManager
    {
        /// <summary>
        /// barCode and geId go to the service together; how geId affects the check is decided
        /// there, not in this layer.
        /// </summary>
        public bool CheckBarCode(string barCode, int geId)
        {
            GoodsEntitysService geService = new GoodsEntitysService();
            return geService.CheckBarCode(barCode, geId);
        }

        public bool CheckGoodsArtno(string goodsArtno, int geId)
        {
            GoodsEntitysService geService = new GoodsEntitysService();
            return geService.CheckGoodsArtno(goodsArtno, geId);
        }

        public DataTable GetAllGoodsEntitys()
        {
            GoodsEntitysService geService = new GoodsEntitysService();
            return geService.GetAllGoodsEntitys();
        }

        public DataTable GetGoodsEntitysByGoods(int goods)
        {
            GoodsEntitysService geService = new GoodsEntitysService();
            return geService.GetGoodsEntitysByGoods(goods);
        }

        /// <summary>
        /// GetGoodsEntitysById and GetGoodsEntitysByGeId are separate service queries on two
        /// different int keys, so callers must pick the one that matches the value they hold.
        /// </summary>
        public DataTable GetGoodsEntitysById(int id)
        {
            GoodsEntitysService geService = new GoodsEntitysService();
            return geService.GetGoodsEntitysById(id);
        }

        public DataTable GetGoodsEntitysByGeId(int geId)
        {
            GoodsEntitysService geService = new GoodsEntitysService();
            return geService.GetGoodsEntitysByGeId(geId);
        }

        public int AddGoodsEntitys(GoodsEntitys goodsEntitys)
        {
            GoodsEntitysService geService = new GoodsEntitysService();
            return geService.AddGoodsEntitys(goodsEntitys);
        }

        public bool ModifyGoodsEntitys(GoodsEntitys goodsEntitys)
        {
            GoodsEntitysService geService = new GoodsEntitysService();
            return geService.ModifyGoodsEntitys(goodsEntitys);
        }

        /// <summary>
        /// ModifyGoodsEntitysInventory and IncreaseGoodsEntitysInventory are distinct service calls
        /// taking the same id and inventory pair; the arithmetic each applies is set in the
        /// service.
        /// </summary>
        public bool ModifyGoodsEntitysInventory(int id, int inventory)
        {
            GoodsEntitysService geService = new GoodsEntitysService();
            return geService.ModifyGoodsEntitysInventory(id, inventory);
        }

        public bool IncreaseGoodsEntitysInventory(int id, int inventory)
        {
            GoodsEntitysService geService = new GoodsEntitysService();
            return geService.IncreaseGoodsEntitysInventory(id, inventory);
        }

        public bool DeleteGoodsEntitys(int id)
        {
            GoodsEntitysService geService = new GoodsEntitysService();
            return geService.DeleteGoodsEntitys(id);
        }

        /// <summary>
        /// Deletes by the goods key instead of an entity id; the service decides which rows that
        /// covers.
        /// </summary>
        public bool DeleteGoodsEntitysByGoods(int goods)
        {
            GoodsEntitysService geService = new GoodsEntitysService();
            return geService.DeleteGoodsEntitysByGoods(goods);
        }
    }
}
