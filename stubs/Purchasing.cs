// Stand-in for UnityEngine.Purchasing (the engine's in-app purchase service): a billing stand-in.
// The store initialises with the products it is given and answers on the next PlayerLoop.Frame.
// Every purchase is unpaid (it fails) unless a test's own call sets StoreStandIn.Paid.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum PurchaseProcessingResult { Complete, Pending }

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
	public interface IStoreExtension { }
	public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }

	public class StandardPurchasingModule
	{
		static readonly StandardPurchasingModule s_Instance = new StandardPurchasingModule();
		public static StandardPurchasingModule Instance() { return s_Instance; }
	}

	public class ConfigurationBuilder
	{
		internal readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();

		/// <summary>
		/// The module argument is ignored in this stub; in Unity IAP the modules given here supply
		/// the store that the builder configures.
		/// </summary>
		public static ConfigurationBuilder Instance(StandardPurchasingModule p_module) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string p_id, ProductType p_type)
		{
			m_Products.Add(new ProductDefinition { id = p_id, type = p_type });
			return this;
		}
	}

	public class ProductDefinition { public string id; public ProductType type; }
	public class ProductMetadata { public string localizedPriceString; }
	public class PurchaseEventArgs { public Product purchasedProduct; }

	public class Product
	{
		public ProductDefinition definition;
		public ProductMetadata metadata;
		public bool availableToPurchase;
		public bool hasReceipt;
	}

	public class ProductCollection
	{
		readonly Product[] m_All;
		internal ProductCollection(Product[] p_all) { m_All = p_all; }

		public Product[] all { get { return m_All; } }

		public Product WithID(string p_id)
		{
			foreach (Product l_p in m_All)
				if (l_p.definition.id == p_id) return l_p;
			return null;
		}
	}

	public static class UnityPurchasing
	{
		/// Answers on the next Frame: listener.OnInitialized with a controller over the added products.
		public static void Initialize(IStoreListener p_listener, ConfigurationBuilder p_builder)
		{
			List<ProductDefinition> l_defs = new List<ProductDefinition>(p_builder.m_Products);
			// This stub never calls OnInitializeFailed, so initialisation cannot fail here, unlike
			// Unity IAP, which reports reasons such as PurchasingUnavailable.
			PlayerLoop.Post(() =>
			{
				StoreStandIn.Controller l_controller = new StoreStandIn.Controller(p_listener, l_defs);
				p_listener.OnInitialized(l_controller, l_controller);
			});
		}
	}

	/// Stand-in only (not an SDK type): unpaid by default. InitiatePurchase answers on the next Frame
	/// with OnPurchaseFailed(PaymentDeclined); when Paid, it records the product as owned and calls
	/// ProcessPurchase. RestoreTransactions calls ProcessPurchase for each owned product, then
	/// callback(true), on the next Frame too.
	public static class StoreStandIn
	{
		static readonly HashSet<string> s_Owned = new HashSet<string>();

		public static bool Paid { get; set; }

		public static void Reset()
		{
			Paid = false;
			s_Owned.Clear();
		}

		internal sealed class Controller : IStoreController, IExtensionProvider, IAppleExtensions
		{
			readonly IStoreListener m_Listener;
			readonly ProductCollection m_Products;

			internal Controller(IStoreListener p_listener, List<ProductDefinition> p_defs)
			{
				m_Listener = p_listener;
				List<Product> l_products = new List<Product>();
				foreach (ProductDefinition l_d in p_defs)
				{
					// Every product gets the same fixed price string and is always available,
					// whereas a real store fills these from its own product data.
					l_products.Add(new Product
					{
						definition = l_d,
						metadata = new ProductMetadata { localizedPriceString = "0.99 €" },
						availableToPurchase = true,
						hasReceipt = s_Owned.Contains(l_d.id),
					});
				}
				m_Products = new ProductCollection(l_products.ToArray());
			}

			public ProductCollection products { get { return m_Products; } }

			public void InitiatePurchase(Product p_product)
			{
				PlayerLoop.Post(() =>
				{
					if (!Paid)
					{
						m_Listener.OnPurchaseFailed(p_product, PurchaseFailureReason.PaymentDeclined);
						return;
					}
					s_Owned.Add(p_product.definition.id);
					p_product.hasReceipt = true;
					// The PurchaseProcessingResult returned is ignored here; Unity IAP keeps a
					// Pending purchase open and delivers it again later.
					m_Listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = p_product });
				});
			}

			public T GetExtension<T>() where T : IStoreExtension { return this is T l_t ? l_t : default(T); }

			public void RestoreTransactions(Action<bool> p_callback)
			{
				PlayerLoop.Post(() =>
				{
					foreach (Product l_p in m_Products.all)
					{
						if (!s_Owned.Contains(l_p.definition.id)) continue;
						l_p.hasReceipt = true;
						m_Listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = l_p });
					}
					p_callback(true);
				});
			}
		}
	}
}
