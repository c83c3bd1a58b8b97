namespace Klastrovanie_WPF
{
    public struct minMax //štruktúra pre uloženie minimx a maximálnych hodnôt jednotlivých atribútov
    {
        public double min;
        public double max;

        public minMax(double mn, double mx)
        {
            min = mn;
            max = mx;
        }
    }
}
