<%@ Page Language="C#" Inherits="User_UserFunc_DepositMoney" %>
