/*
 * Declares a fixed-width header and order layout through attributes. It writes two orders under a
 * header to a text file, echoes the raw file, then reads the header and the orders back and prints
 * them. An order's members take 10, 4, 12 and 8 characters in their Order sequence, 34 in all. The
 * header takes 8 plus 3. Price names the formatter "Money" instead of relying on a default one.
 * The writer and the reader share one path, and the writer's using block ends before the file is
 * read back.
 */
using System;
using System.Globalization;
using System.IO;
using DALRITRO.Utilities.FixedSizeFormatting;

namespace FixedSizeFormatting.Example
{
    /// <summary>
    /// The header of an orders file.
    /// </summary>
    [FixedSizeContract]
    public class OrdersHeader
    {
        [FixedSizeMember(Order = 0, Length = 8, PaddingChar = ' ', PaddingMode = PaddingMode.Right)]
        public string Batch { get; set; }

        [FixedSizeMember(Order = 1, Length = 3)]
        public int Count { get; set; }
    }

    /// <summary>
    /// One order, a line of the file.
    /// </summary>
    [FixedSizeContract]
    public class Order
    {
        [FixedSizeMember(Order = 0, Length = 10, PaddingChar = ' ', PaddingMode = PaddingMode.Right)]
        public string Customer { get; set; }

        [FixedSizeMember(Order = 1, Length = 4)]
        public int Quantity { get; set; }

        [FixedSizeMember(Order = 2, Length = 12)]
        public DateTime Placed { get; set; }

        [FixedSizeMember(Order = 3, Length = 8, FormatterName = "Money")]
        public decimal Price { get; set; }
    }

    /// <summary>
    /// Writes and reads prices with the invariant culture, registered in App.config.
    /// </summary>
    public class MoneyFormatter : IFixedSizeCustomFormatter
    {
        public string Format(object obj, FixedSizeMemberAttribute att)
        {
            // The invariant culture keeps the decimal separator as "." on any machine, so 199.99
            // is written as 199.99 and Parse below reads that same text back.
            return ((decimal)obj).ToString(att.Format, CultureInfo.InvariantCulture);
        }

        public object Parse(string value, FixedSizeMemberAttribute att)
        {
            return Decimal.Parse(value, CultureInfo.InvariantCulture);
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            // The first argument, when given, names the file; otherwise orders.txt in the working
            // directory is used.
            var path = args.Length > 0 ? args[0] : "orders.txt";
            var orders = new[]
            {
                new Order { Customer = "Ada", Quantity = 3, Placed = new DateTime(2026, 12, 1, 9, 30, 0), Price = 12.5m },
                new Order { Customer = "Grace", Quantity = 12, Placed = new DateTime(2026, 12, 2, 14, 5, 0), Price = 199.99m }
            };

            using (var writer = new FixedSizeStreamWriter<Order, OrdersHeader>(path))
            {
                // Count is taken from orders.Length, 2 here, so it matches the number of orders
                // written.
                writer.Header = new OrdersHeader { Batch = "B-2026", Count = orders.Length };
                writer.HeaderMode = HeaderMode.FirstLine;
                writer.Write(orders);
            }
            Console.Write(File.ReadAllText(path));

            using (var reader = new FixedSizeStreamReader<Order, OrdersHeader>(path))
            {
                var header = reader.GetHeader();
                Console.WriteLine("Batch {0}: {1} orders", header.Batch, header.Count);
                foreach (var order in reader.ReadToEnd())
                {
                    Console.WriteLine("{0}: {1} at {2} on {3:yyyy-MM-dd HH:mm}", order.Customer, order.Quantity, order.Price, order.Placed);
                }
            }
        }
    }
}
