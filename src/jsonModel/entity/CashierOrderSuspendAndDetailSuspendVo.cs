/*
 * Bundles one suspended order header with its suspended detail lines and a flag; any reference
 * left unset stays null.
 */
using System.Collections.Generic;

namespace Ixdetia.jsonModel.entity
{
    class CashierOrderSuspendAndDetailSuspendVo
    {
        public CashierOrderSuspendEntity cashierOrderSuspendEntity { get; set; }
        public List<CashierOrderDetailSuspendEntity> cashierOrderDetailSuspendEntities { get; set; }
        public bool suspendedOrderYesOrNo { get; set; }
            


    }
}
