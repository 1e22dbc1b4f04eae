/*
 * Holds one order as plain data: its text, an integer id, a second integer exposed as Soid, and a
 * file name, each a get/set property over a private field with no checks.
 */
namespace telleVik {
    class CustomerOrder {

        private string __order_text;

        private int __order_id;

        private int __soid;
        
        private string __file_name;



        public string OrderText {

            get { return __order_text; }

            set { __order_text = value; }

        }

        public string FileName {

            get { return __file_name; }

            set { __file_name = value; }

        }

        public int OrderId {

            get { return __order_id; }

            set { __order_id = value; }

        }

        public int Soid {

            get { return __soid; }

            set { __soid = value; }

        }

    }

}
