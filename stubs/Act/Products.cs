// Stand-in for the sales processes, stages and products of the Act! SDK.
using System;
using System.Collections.Generic;
using System.Linq;
using Act.Framework.Persistence;
using Act.Shared.Collections;

namespace Act.Framework.Opportunities
{
    public class Stage
    {
        internal Stage(string name, string processName) { Name = name; ProcessName = processName; }
        public string Name { get; }
        internal string ProcessName { get; }
        public override string ToString() => Name;
    }

    public class Process
    {
        internal Process(ProcessRec rec) { Name = rec.Name; Stages = rec.Stages.Select(s => new Stage(s, rec.Name)).ToArray(); }
        public string Name { get; }
        public Stage[] Stages { get; }
        public override string ToString() => Name;
    }

    public class StageManager
    {
        private readonly ActFramework fw;
        internal StageManager(ActFramework fw) { this.fw = fw; }
        public Process[] ActiveProcesses => fw.Data.Processes.Where(p => p.Active).Select(p => new Process(p)).ToArray();
    }

    /// <summary>A product of the catalogue.</summary>
    public class Product
    {
        internal Product(ProductRec rec) { Name = rec.Name; Cost = rec.Cost; Price = rec.Price; }
        public string Name { get; }
        public decimal Cost { get; }
        public decimal Price { get; }
        public override string ToString() => Name;
    }

    /// <summary>A product line of opportunities.</summary>
    public class OpportunityProduct
    {
        private readonly ActFramework fw;
        internal readonly ProductRec Rec = new ProductRec();
        internal OpportunityProduct(ActFramework fw) { this.fw = fw; }

        public string Name { get => Rec.Name; set => Rec.Name = value; }
        public decimal Cost { get => Rec.Cost; set => Rec.Cost = value; }
        public decimal Price { get => Rec.Price; set => Rec.Price = value; }
        public decimal Quantity { get => Rec.Quantity; set => Rec.Quantity = value; }
        public decimal Total { get => Rec.Total; set => Rec.Total = value; }
        public decimal Discount { get => Rec.Discount; set => Rec.Discount = value; }

        public void SetOpportunities(OpportunityList opportunities) => Rec.OpportunityIds = opportunities.Select(o => o.ID).ToList();

        public void Update()
        {
            Db db = fw.Data;
            db.Put(db.OpportunityProducts, Rec, r => r.Id);
        }
    }

    public class OpportunityProductManager
    {
        private readonly ActFramework fw;
        internal OpportunityProductManager(ActFramework fw) { this.fw = fw; }
        /// <summary>A new product line; stored by its Update.</summary>
        public OpportunityProduct CreateCustomEntity() => new OpportunityProduct(fw);
    }

    public class ProductManager
    {
        private readonly ActFramework fw;
        internal ProductManager(ActFramework fw) { this.fw = fw; }

        public OpportunityProductManager OpportunityProductManager => new OpportunityProductManager(fw);
        public Product[] GetProducts(SortCriteria[] sort) => fw.Data.Products.Select(p => new Product(p)).ToArray();
    }
}
