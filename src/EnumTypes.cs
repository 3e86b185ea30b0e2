namespace EnumTypes
{
}
